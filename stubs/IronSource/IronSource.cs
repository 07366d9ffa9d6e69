// Stand-in for the ironSource mediation SDK (IronSource.Agent, IronSourceEvents, IronSourcePlacement); answers as a device with the ad service would.
using System;
using System.Collections.Generic;
using UnityEngine;

// Setting: GAME_NO_ADS=1 means no rewarded video is available (as on a device offline); unset, a video is always available.
// Showing one plays it to the end at once (synchronously) and raises,
// in order: onRewardedVideoAdOpenedEvent, onRewardedVideoAdRewardedEvent(placement), onRewardedVideoAdClosedEvent.
// The offer wall opens and closes (onOfferwallClosedEvent); no offer gets completed here, so it credits nothing.
public class IronSource
{
	public static IronSource Agent { get; } = new IronSource();

	public bool isRewardedVideoAvailable() => Environment.GetEnvironmentVariable("GAME_NO_ADS") != "1";

	public void showRewardedVideo(string placementName = null)
	{
		var placement = new IronSourcePlacement(placementName ?? "DefaultRewardedVideo");
		Debug.Log("[ironsource] rewarded video shown: " + placement.getPlacementName());
		IronSourceEvents.RewardedVideoPlayed(placement);
	}

	public void showOfferwall()
	{
		Debug.Log("[ironsource] offer wall shown, closed with no offer completed");
		IronSourceEvents.OfferwallClosed();
	}
}

public class IronSourcePlacement
{
	readonly string placementName;
	public IronSourcePlacement(string placementName)
	{
		this.placementName = placementName;
	}
	public string getPlacementName() => placementName;
}

public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action onOfferwallClosedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;   // {"credits", "totalCredits"}: never raised here

	internal static void RewardedVideoPlayed(IronSourcePlacement placement)
	{
		onRewardedVideoAdOpenedEvent?.Invoke();
		onRewardedVideoAdRewardedEvent?.Invoke(placement);
		onRewardedVideoAdClosedEvent?.Invoke();
	}

	internal static void OfferwallClosed() => onOfferwallClosedEvent?.Invoke();
}
