/*
 * Serializable day, month and year numbers plus an isEveryYear flag.
 */
using System;

[Serializable]
public class specialDateTime
{
    public int day;
    public int month;
    public int year;
    public bool isEveryYear;
}
