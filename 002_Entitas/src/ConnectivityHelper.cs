/*
 * Checks internet access by downloading a known page and looking for an expected string in the
 * reply. Any other reply, such as a login page put in front of the network, counts as offline.
 * Status goes from CHECKING to ONLINE or OFFLINE, and the callback gets the request and the status
 * every frame while waiting and once more at the end.
 */
using System;
using System.Collections;
using UnityEngine;

public class ConnectivityHelper : Singleton<ConnectivityHelper> {
	public enum Status
	{
		NONE,
		CHECKING,
		OFFLINE,
		ONLINE
	}

	[HideInInspector]
	public Status status;

	public float timeout = 3f;
	public string captiveUrl = "http://www.google.com/";
	public string captiveStringToCheck = "Google";

	public void CheckInternetReachability(Action<WWW, Status> actWhileListening){
		status = Status.CHECKING;
		StartCoroutine(_CheckUrlAsync (captiveUrl, actWhileListening));
	}

	IEnumerator _CheckUrlAsync(string url, Action<WWW, Status> actWhileListening)
	{
		using (WWW www = new WWW(url))
		{
			float acumTime = 0f;
			// The wait ends on an error, on completion, or when the summed frame time reaches
			// timeout. With the default of 3, about 180 frames at 60 fps.
			while( string.IsNullOrEmpty(www.error) && !www.isDone && acumTime < timeout ){
				if (actWhileListening != null)
					actWhileListening(www, status);

				acumTime+= Time.deltaTime;
				yield return null;
			}

			// Online needs both no error and the marker text in the body.
			if (string.IsNullOrEmpty(www.error) && www.text.IndexOf(captiveStringToCheck) != -1){
				status = Status.ONLINE;
			} else{
				status = Status.OFFLINE;
			}

			if (actWhileListening != null)
				actWhileListening(www, status);
		}
	}
}
