/*
 * Spawns an ad button that flies in a straight line from a random point on one side of the screen
 * to a random point on the other. Unlike a random delay, the wait is derived from the stored time
 * the last flying ad was seen plus one configured interval. Start waits for initialization, then
 * either leaves scheduling to the tutorial-done event or waits for internet and ad readiness. The
 * button ends on flight completion, on an immediate watch, or when ads stop being ready. Each path
 * runs ResetWatchAdButton, which computes the next delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class FlyingAdSpawnerV2Controller : MonoBehaviour
{
	public List<GameObject> leftSpawnPoints;

	public List<GameObject> rightSpawnPoints;

	private int ad_spawn_seconds_to_show;

	private const string adSpawnSecondsToShowKey = "ad_spawn_v2_seconds_to_show";

	private const float flyingDuration = 15f;

	public GameObject adButtonPrefab;

	private Coroutine checkIfWeHaveAds;

	private int secondsToSpawn = -1;

	private GameObject buttonInstance;

	private IEnumerator Start()
	{
		while (!Singleton<InitializationManager>.Instance.IsReady())
		{
			yield return null;
		}
		// The config list must hold this key with an integer value. The same interval serves as
		// the first wait and as the gap between ads.
		ad_spawn_seconds_to_show = int.Parse((from x in Singleton<DAO>.Instance.data.Parameters.Config
			where x.key == adSpawnSecondsToShowKey
			select x).FirstOrDefault().value);
		if (!Singleton<PlayerManager>.Instance.IsTutorialDone())
		{
			Singleton<PlayerManager>.Instance.OnTutorialDone += UpdateWaitingTimeForNewAd;
			yield break;
		}
		while (!Singleton<InitializationManager>.Instance.CheckInternetConnection(true) || !Singleton<AdManager>.Instance.IsReady())
		{
			yield return new WaitForSeconds(1f);
		}
		UpdateWaitingTimeForNewAd();
	}

	private void UpdateWaitingTimeForNewAd()
	{
		if (!Singleton<PlayerManager>.Instance.IsTutorialDone())
		{
			return;
		}
		if (!Singleton<InitializationManager>.Instance.CheckInternetConnection(true) || !Singleton<AdManager>.Instance.IsReady())
		{
			return;
		}
		// For the very first flying ad, the full interval is waited, and the current time is
		// stored as the starting point.
		if (!Singleton<PlayerManager>.Instance.IsFlyingAdSeenSometimeBefore())
		{
			secondsToSpawn = ad_spawn_seconds_to_show;
			Singleton<PlayerManager>.Instance.SetTimeOfLastFlyingAdSeen();
		}
		else
		{
			// Example: last seen at 10:00:00 with a 300-second interval gives 10:05:00. Checked at
			// 10:06, the ad comes after 1 second; checked at 10:03:20, it comes after 100 seconds.
			DateTime nextAdTime = Singleton<PlayerManager>.Instance.GetTimeOfLastFlyingAdSeen().AddSeconds(ad_spawn_seconds_to_show);
			if (nextAdTime <= UnbiasedTime.Instance.Now())
			{
				secondsToSpawn = 1;
			}
			else
			{
				// The cast drops the fraction, so 99.7 seconds left waits 99.
				secondsToSpawn = (int)(nextAdTime - UnbiasedTime.Instance.Now()).TotalSeconds;
			}
		}
		UnityEngine.Object.Destroy(buttonInstance);
		if (checkIfWeHaveAds != null)
		{
			StopCoroutine(checkIfWeHaveAds);
		}
		checkIfWeHaveAds = null;
		StartCoroutine(WaitToShowAdButton(secondsToSpawn));
	}

	private IEnumerator CheckIfWeHaveAds()
	{
		while (Singleton<AdManager>.Instance.IsReady())
		{
			yield return new WaitForSeconds(1f);
		}
		ResetWatchAdButton();
		while (!Singleton<AdManager>.Instance.IsReady())
		{
			yield return new WaitForSeconds(1f);
		}
		UpdateWaitingTimeForNewAd();
	}

	private IEnumerator WaitToShowAdButton(float seconds)
	{
		// A negative delay shows nothing.
		if (seconds >= 0f)
		{
			yield return new WaitForSeconds(seconds);
			// Ads may have stopped being ready during the delay, so readiness is checked again
			// before spawning.
			while (!Singleton<AdManager>.Instance.IsReady())
			{
				yield return new WaitForSeconds(1f);
			}
			checkIfWeHaveAds = StartCoroutine(CheckIfWeHaveAds());
			Singleton<PlayerManager>.Instance.AddSpawnedAdsAmount();
			// Recording the spawn time makes the next delay count from this appearance.
			Singleton<PlayerManager>.Instance.SetTimeOfLastFlyingAdSeen();
			// The side follows the parity of the delay: an even whole number of seconds starts on
			// the left, an odd one on the right.
			bool startFromLeft = seconds % 2f == 0f;
			GameObject spawnPoint;
			GameObject finalTargetPoint;
			if (startFromLeft)
			{
				spawnPoint = leftSpawnPoints[UnityEngine.Random.Range(0, leftSpawnPoints.Count)];
				finalTargetPoint = rightSpawnPoints[UnityEngine.Random.Range(0, rightSpawnPoints.Count)];
			}
			else
			{
				spawnPoint = rightSpawnPoints[UnityEngine.Random.Range(0, rightSpawnPoints.Count)];
				finalTargetPoint = leftSpawnPoints[UnityEngine.Random.Range(0, leftSpawnPoints.Count)];
			}
			// The button is parented to the spawn point without keeping its world position, so the
			// prefab's local position is applied relative to that point.
			buttonInstance = UnityEngine.Object.Instantiate(adButtonPrefab, spawnPoint.transform, false);
			buttonInstance.transform.DOMove(finalTargetPoint.transform.position, flyingDuration).SetEase(Ease.Linear).OnComplete(delegate
			{
				ResetWatchAdButton();
			});
			WatchAdBehaviour watchAdBehaviour = buttonInstance.GetComponent<WatchAdBehaviour>();
			if (watchAdBehaviour != null)
			{
				// Watching straight from the button removes it and schedules the next one.
				watchAdBehaviour.onWatchAdImmediate = delegate
				{
					ResetWatchAdButton();
				};
			}
		}
	}

	private void ResetWatchAdButton()
	{
		if (buttonInstance != null)
		{
			UnityEngine.Object.Destroy(buttonInstance);
		}
		UpdateWaitingTimeForNewAd();
	}
}
