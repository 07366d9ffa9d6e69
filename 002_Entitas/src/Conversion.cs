/*
 * Serializable conversion record linking a currency id and a charging currency id through a min
 * and max amount and a float factor; the copy constructor copies each field and keeps defaults on
 * a null source.
 */
using System;
using UnityEngine;

[Serializable]
public class Conversion : BaseDAO
{
    public string currency_id;
    public int min_amount;
    public int max_amount;
    public string charging_currency_id;
    public float factor;

    public Conversion()
    {
    }

    //Copy Constructor
    public Conversion(Conversion copy)
    {
        if (copy == null) { return; }

        currency_id = copy.currency_id;
        min_amount = copy.min_amount;
        max_amount = copy.max_amount;
        charging_currency_id = copy.charging_currency_id;
        factor = copy.factor;
    }
}
