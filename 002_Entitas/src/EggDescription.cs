/*
 * Serializable record pairing an egg description id with its text, with a copy constructor that
 * keeps defaults when given null.
 */
using UnityEngine;

[System.Serializable]
public class EggDescription : BaseDAO
{
    //General Information
    public string id;
    public string description;

    public EggDescription()
    {
    }

    //Copy Constructor
    public EggDescription(EggDescription copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        description = copy.description;
    }
}
