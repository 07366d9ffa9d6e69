/*
 * Declares BaseDAO, a class holding only an empty public constructor.
 */
using UnityEngine;
using Stores;
using Stores.Serializers;
using Stores.Serializers.LitJsonAdapter;
using LitJson;
using EntitasOgapi;

public class BaseDAO
{
    public BaseDAO()
    {

    }





}
