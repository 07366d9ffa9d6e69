/*
 * Reports ready once Unity has called Start; IsReady is false before then.
 */
using UnityEngine;

public class RemoteNotificationManager : Singleton<RemoteNotificationManager>
{
    private bool ready = false;

	public bool IsReady() {
        return ready;
    }

    public void Start () {
        ready = true;
    }
}
