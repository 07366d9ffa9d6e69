/*
 * Spawns an ad button that flies in a straight line from a random point on one side to a random
 * point on the other. Start waits for initialization and reads three config integers. It then
 * either leaves scheduling to the tutorial-done event or waits for internet and ad readiness.
 * UpdateWaitingTimeForNewAd picks a delay, clears any earlier button and watcher, and starts
 * WaitToShowAdButton. The button ends when its flight completes, when it is watched at once, or
 * when ads stop being ready. Each of these paths goes through ResetWatchAdButton, which schedules
 * the next one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class FlyingAdSpawnerController : MonoBehaviour
{
	public List<GameObject> leftSpawnPoints;

	public List<GameObject> rightSpawnPoints;

	private const string firstAdSecondsKey = "first_ad_spawn_seconds";

	private int first_ad_spawn_seconds;

	private const string adSpawnMinSecondsKey = "ad_spawn_seconds_min";

	private int ad_spawn_seconds_min;

	private const string adSpawnMaxSecondsKey = "ad_spawn_seconds_max";

	private int ad_spawn_seconds_max;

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
		// Each config value must be present and parse as an integer, or int.Parse throws here.
		ad_spawn_seconds_min = int.Parse(Config.GetConfig(adSpawnMinSecondsKey).value);
		ad_spawn_seconds_max = int.Parse(Config.GetConfig(adSpawnMaxSecondsKey).value);
		first_ad_spawn_seconds = int.Parse(Config.GetConfig(firstAdSecondsKey).value);
		if (!Singleton<PlayerManager>.Instance.IsTutorialDone())
		{
			// Until the tutorial ends, scheduling is left to this event, and the coroutine stops
			// here.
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
		if (!Singleton<PlayerManager>.Instance.IsTutorialDone() || !Singleton<InitializationManager>.Instance.CheckInternetConnection(true) || !Singleton<AdManager>.Instance.IsReady())
		{
			return;
		}
		// The first-ad delay is used only while the player has never been shown a spawned ad;
		// after that, the delay is random.
		if (Singleton<PlayerManager>.Instance.GetSpawnedAdsAmount() == 0)
		{
			secondsToSpawn = first_ad_spawn_seconds;
		}
		else
		{
			// The integer overload excludes the maximum, so a min of 60 and a max of 120 give 60
			// to 119 seconds.
			secondsToSpawn = Random.Range(ad_spawn_seconds_min, ad_spawn_seconds_max);
		}
		Object.Destroy(buttonInstance);
		// Stopping the old watcher keeps it from tearing down the button of the new cycle.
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
			Singleton<PlayerManager>.Instance.AddSpawnedAdsAmount();
			// The watcher starts before the button exists; if ads stop being ready, it destroys
			// the button and waits to reschedule.
			checkIfWeHaveAds = StartCoroutine(CheckIfWeHaveAds());
			// The side follows the parity of the delay: 90 seconds starts on the left and flies
			// right, while 91 starts on the right.
			bool startFromLeft = seconds % 2f == 0f;
			GameObject spawnPoint;
			GameObject finalTargetPoint;
			if (startFromLeft)
			{
				spawnPoint = leftSpawnPoints[Random.Range(0, leftSpawnPoints.Count)];
				finalTargetPoint = rightSpawnPoints[Random.Range(0, rightSpawnPoints.Count)];
			}
			else
			{
				spawnPoint = rightSpawnPoints[Random.Range(0, rightSpawnPoints.Count)];
				finalTargetPoint = leftSpawnPoints[Random.Range(0, leftSpawnPoints.Count)];
			}
			// The button is parented to the spawn point without keeping its world position, so the
			// prefab's local position is applied relative to that point.
			buttonInstance = Object.Instantiate(adButtonPrefab, spawnPoint.transform, false);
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
			Object.Destroy(buttonInstance);
		}
		UpdateWaitingTimeForNewAd();
	}
}
