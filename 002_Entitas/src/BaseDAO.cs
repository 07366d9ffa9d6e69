/*
 * Declares BaseDAO, a class holding only an empty public constructor.
 */
using UnityEngine;
using LitJson;

public class BaseDAO
{
    public BaseDAO()
    {

    }





}
