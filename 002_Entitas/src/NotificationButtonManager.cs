/*
 * Keeps a flag for each notification button, plus an aggregate ANY_NOTIFICATION flag, and raises
 * events so the UI can show or hide indicators. Notify sets flags and raises OnNotifyButton.
 * RemoveNotify clears a flag, asks NotifyIndicatorManager to drop the indicator named after the
 * enum value, and clears the aggregate once no other flag is set. After initialization, it also
 * flags CHECKLIST whenever PlayerManager reports a completed daily task.
 */
using System.Collections;
using System.Collections.Generic;

public class NotificationButtonManager : Singleton<NotificationButtonManager> {
    public enum NotifyButtons { ANY_NOTIFICATION = 0, HATS = 1, CHECKLIST = 2, STORE = 3, WORLD = 4, SPELL_WORD = 5, SETTINGS = 6, LEADERBOARD = 7, STARTER_PACK_OFFER = 8, DAILY_SPIN = 9, TIME_LIMITED_WORLD = 10, DAILY_CHEST=11, NEW_PUZZLE_PIECE=12 };
    
    Dictionary <NotifyButtons, bool> NotifiedButtons = new Dictionary<NotifyButtons, bool>();

    public delegate void NotifyButton(NotifyButtons button);
    public delegate void SpecialNotifyButton(NotifyButtons button, bool visibility);

    public event NotifyButton OnNotifyButton;
    public event SpecialNotifyButton OnSpecialNotifyButton;


    IEnumerator Start() {
        while(!Singleton<InitializationManager>.Instance.IsReady()){
            yield return null;
        }
       
        Singleton<PlayerManager>.Instance.OnCompletedDailyTask += DailyTaskCompleted;

    }

    /// <summary>
    /// Flags are stored even when the event has no subscribers. With notifySpecial false, only the
    /// given button is flagged and announced.
    /// </summary>
    public void Notify (NotifyButtons button, bool notifySpecial=true) {
        if(!NotifiedButtons.ContainsKey(button)){
            NotifiedButtons.Add(button, false);
        }
        NotifiedButtons[button] = true;

        if(notifySpecial){//just in case someone wants to silently notify some icon
            NotifiedButtons[NotifyButtons.ANY_NOTIFICATION]=true;
        }

        if(OnNotifyButton!=null){
            OnNotifyButton(button);
            if(notifySpecial){//just in case someone wants to silently notify some icon
                OnNotifyButton(NotifyButtons.ANY_NOTIFICATION);
            }
        }
    }

    /// <summary>
    /// A button that has never been notified reports false.
    /// </summary>
    public bool HasBeenNotified(NotifyButtons button){
        if(NotifiedButtons.ContainsKey(button)){
            return NotifiedButtons[button];
        }
        return false;
    }

    public void RemoveNotify(NotifyButtons button){
        if(button==NotifyButtons.ANY_NOTIFICATION){
            SpecialRemoveNotify();
        }
        if(NotifiedButtons.ContainsKey(button)){
            NotifiedButtons[button] = false;
            Singleton<NotifyIndicatorManager>.Instance.Remove(button.ToString());
            SpecialRemoveNotify();
        }
    }

    /// <summary>
    /// ORs every flag except ANY_NOTIFICATION. Example: {HATS: false, WORLD: true} keeps the
    /// aggregate set. When every flag is false, the aggregate is cleared and
    /// OnSpecialNotifyButton(ANY_NOTIFICATION, false) is raised.
    /// </summary>
    private void SpecialRemoveNotify(){
        bool worked = false;
        foreach (KeyValuePair<NotifyButtons, bool> item in NotifiedButtons) {
            if(item.Key != NotifyButtons.ANY_NOTIFICATION){
                worked = worked || item.Value;
            }
        }
        if(!worked){
            NotifiedButtons[NotifyButtons.ANY_NOTIFICATION] = false;
            if(OnSpecialNotifyButton!=null){
                OnSpecialNotifyButton(NotifyButtons.ANY_NOTIFICATION, false);
            }
        }
    }

    void DailyTaskCompleted(string dailyTaskCompleted){
        Notify(NotifyButtons.CHECKLIST);
    }

    void OnDisable() {
        if(Singleton<PlayerManager>.Instance != null){
            Singleton<PlayerManager>.Instance.OnCompletedDailyTask -= DailyTaskCompleted;
        }
    }

}
