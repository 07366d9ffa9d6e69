/*
 * Common fields shared by server response payloads: a date, a success flag and a response code.
 */
using UnityEngine;

public class BaseResponse
{
    public long date;
    public bool success;
    public int responseCode;

}
