/*
 * Serializable record naming an indicator icon by id, together with the popup it opens and its
 * prefab, plus a copy constructor that keeps defaults on null.
 */
using UnityEngine;

[System.Serializable]
public class IndicatorIcons : BaseDAO
{
    public string id;
    public string popupToOpen;
    public string prefab;

    public IndicatorIcons()
    {
    }

    //Copy Constructor
    public IndicatorIcons(IndicatorIcons copy)
    {
        if (copy == null) { return; }

        id = copy.id;
        popupToOpen = copy.popupToOpen;
        prefab = copy.prefab;
    }
}
