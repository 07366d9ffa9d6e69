/*
 * Each time this component is enabled, it looks up the cloned daily task indicator by name and
 * destroys it if it exists.
 */
using UnityEngine;


public class HideTaskNotification : MonoBehaviour {

    public HideTaskNotification()
    {
    }
    
    void OnEnable() {
        GameObject dailyTaskIndicator = GameObject.Find("DailyTaskIndicator(Clone)");
        Debug.Log("Is a task indicator" + (dailyTaskIndicator != null));
        if (dailyTaskIndicator != null) {
            Destroy(dailyTaskIndicator);
        }
    }

}
