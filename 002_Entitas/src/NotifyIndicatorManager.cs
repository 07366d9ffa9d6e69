/*
 * Shows indicator icons for notification buttons. Init must receive the parent transform before
 * any icon can appear: it loads the icon definitions from DAO data, keyed by id, and subscribes to
 * NotificationButtonManager.OnNotifyButton. A notification whose enum name matches an icon id
 * instantiates that icon's prefab from Resources on first use, then activates it. Remove destroys
 * the icon, so the next notification creates it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotifyIndicatorManager : Singleton<NotifyIndicatorManager> {

    private Dictionary<string, IndicatorIcons> IndicatorIconsAvailable = new Dictionary<string, IndicatorIcons>();
    private Dictionary<string, GameObject> IndicatorIconsAvailableGO = new Dictionary<string, GameObject>();
    private Transform container;
    private bool ready = false;

    public void Init(Transform container){
        this.container = container;
        List<IndicatorIcons> icons =  Singleton<DAO>.Instance.data.MainScene.IndicatorIcons;
        IndicatorIconsAvailable.Clear();
        foreach (IndicatorIcons i in icons) {
            // Icon ids must be unique, because Dictionary.Add throws on a repeated key.
            IndicatorIconsAvailable.Add(i.id, i);
        }
        // Removing the handler before adding it keeps a single subscription when Init runs more
        // than once.
        Singleton<NotificationButtonManager>.Instance.OnNotifyButton -= Notify;//avoid double subscription
        Singleton<NotificationButtonManager>.Instance.OnNotifyButton += Notify;
        ready = true;
    }

    public bool IsReady(){
        return ready;
    }

    void Notify(NotificationButtonManager.NotifyButtons button) {
        //No need to check if a notification already exists as the notification doesnt actually create a new one
        string myButton = System.Enum.GetName(button.GetType(), button);
        if(IndicatorIconsAvailable.ContainsKey(myButton)){//if the notification is an actual visual indication (not all notifications are actual visual indications, some are just flags)
            
            IndicatorIcons indicator=IndicatorIconsAvailable[myButton];

            // A stored entry that compares equal to null, as a destroyed Unity object does, is
            // replaced with a fresh instance.
            if(IndicatorIconsAvailableGO.ContainsKey(indicator.id)&&IndicatorIconsAvailableGO[indicator.id]==null){
                GameObject goA = Resources.Load(indicator.prefab) as GameObject;
                IndicatorIconsAvailableGO[indicator.id] = GameObject.Instantiate(goA, container, false);
            }else if(!IndicatorIconsAvailableGO.ContainsKey(indicator.id)){
                GameObject goA = Resources.Load(indicator.prefab) as GameObject;
                IndicatorIconsAvailableGO.Add(indicator.id, GameObject.Instantiate(goA, container, false));
            }

            IndicatorIconsAvailableGO[indicator.id].SetActive(true);
        }
    }

    /// <summary>
    /// The key is the icon id, which equals the enum name, so RemoveNotify can pass
    /// button.ToString().
    /// </summary>
    public void Remove(string go){
        if(IndicatorIconsAvailableGO.ContainsKey(go)){
            GameObject.Destroy(IndicatorIconsAvailableGO[go]);
            IndicatorIconsAvailableGO.Remove(go);
        }
    }

    public void Debug(){
        Notify(NotificationButtonManager.NotifyButtons.CHECKLIST);
    }

}
