// Stand-in for the Kiip rewards SDK's Unity class (Kiip); answers as a device with the Kiip service would.
using System;
using UnityEngine;

// saveMoment keeps one poptart for the moment and reports success (onSaveMomentFinishedEvent(true)).
// showPoptart shows the kept poptart: onShowPoptartEvent, then the player claims its reward
// (onContentEvent with RewardQuantity), then onDismissPoptartEvent. Without a kept poptart it shows nothing.
// All events are raised at once, on the caller's thread.
public class Kiip
{
	public class Content
	{
		public int quantity;
	}

	public const int RewardQuantity = 5;

	static string s_PendingMoment;

	public static event Action<bool> onSaveMomentFinishedEvent;
	public static event Action<Content> onContentEvent;
	public static event Action onShowModalEvent;
	public static event Action onDismissModalEvent;
	public static event Action onShowPoptartEvent;
	public static event Action onDismissPoptartEvent;
	public static event Action onVideoShowEvent;
	public static event Action onVideoFinishedEvent;
	public static event Action onVideoDismissEvent;

	public static void saveMoment(string momentId)
	{
		s_PendingMoment = momentId;
		Debug.Log("[kiip] moment saved: " + momentId);
		onSaveMomentFinishedEvent?.Invoke(true);
	}

	public static void showPoptart()
	{
		string moment = s_PendingMoment;
		if (moment == null) { Debug.Log("[kiip] no poptart to show"); return; }
		s_PendingMoment = null;
		Debug.Log("[kiip] poptart shown for " + moment + ", reward " + RewardQuantity);
		onShowPoptartEvent?.Invoke();
		onContentEvent?.Invoke(new Content { quantity = RewardQuantity });
		onDismissPoptartEvent?.Invoke();
	}
}
