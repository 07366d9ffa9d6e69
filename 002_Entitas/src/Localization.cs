/*
 * Serializable localization row with a key, a text field and one string column per language. The
 * copy constructor copies every column and leaves all fields null when given null. Adding a
 * language means adding a field here and copying it in the constructor.
 */
using System;

[Serializable]
public class Localization: BaseDAO 
{
    public string key;
    public string text;
    public string English;
    public string Spanish;
    public string Korean;
    public string French;
    public string Portuguese;
    public string Thai;
    public string Russian;
    public string ChineseSimplified;
    public string ChineseTraditional;

    public Localization()
    {
    }
    
    //Copy Constructor
    public Localization (Localization copy)
    {
        if (copy==null) { return; }
        
        key = copy.key;
        text = copy.text;
        English = copy.English;
        Spanish = copy.Spanish;
        Korean = copy.Korean;
        French = copy.French;
        Portuguese = copy.Portuguese;
        Thai = copy.Thai;
        Russian = copy.Russian;
        ChineseSimplified = copy.ChineseSimplified;
        ChineseTraditional = copy.ChineseTraditional;
    }
}
