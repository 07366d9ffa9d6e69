/*
 * Serializable record giving a reset time in seconds per machine and toy threshold, with a static
 * list that Prefetch fills and GetByToysAmount searches.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ResetContentTime : BaseDAO
{
    //General Information
    public string id;
    public int secondsForReset;
    public int amountOfToys;
    public string machineId;


    public ResetContentTime() { }

    //Copy Constructor
    public ResetContentTime(ResetContentTime copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        secondsForReset = copy.secondsForReset;
        amountOfToys = copy.amountOfToys;
        machineId = copy.machineId;

    }
    private static List<ResetContentTime> allResetContentTimes = new List<ResetContentTime>();
    public static void Prefetch()
    {
        allResetContentTimes = DAO.Instance.data.Areas.ResetContentTime;
   }
    public static ResetContentTime GetByToysAmount(string machineId,int toysAmount)
    {
        ResetContentTime result = null;

        // The last row in list order that matches the machine and has amountOfToys at or below
        // toysAmount wins, and null means none matched; e.g. rows at 0, 10 and 25 toys, listed in
        // that order, give the 10 row for 12 toys.
        foreach ( ResetContentTime resetRime in allResetContentTimes)
        {
            if(resetRime.machineId == machineId && resetRime.amountOfToys <= toysAmount)
            {
                result = resetRime;
            }
        }
        return result;
    }
}
