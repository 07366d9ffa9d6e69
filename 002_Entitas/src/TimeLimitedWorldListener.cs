/*
 * Watches for time-limited worlds going live and announces each one once per component instance.
 * After InitializationManager and NotifyIndicatorManager are ready and the tutorial is done, it
 * walks the time-limited machines from MachineManager and waits for each one to become playable.
 * If a machine is active, it flags the time-limited-world notification button and raises the
 * static OnNewTimeLimitedMachineAvailable event. Announced ids are remembered so later passes skip
 * them. After a pass it waits the number of seconds MachineManager reports until the next
 * time-limited world.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeLimitedWorldListener : MonoBehaviour {

	public delegate void NewTimeLimitedMachineAvailable(string machineId);
	/// <summary>
	/// Static, so subscribers receive the machine id without holding a reference to a listener
	/// instance.
	/// </summary>
	public static event NewTimeLimitedMachineAvailable OnNewTimeLimitedMachineAvailable;

	// This list is used to ensure that each limited machine is notified just once per runtime.
	private List<string> alreadyNotifiedMachines = new List<string>();
	
	/// <summary>
	/// Checked once per frame until initialization finishes.
	/// </summary>
	private IEnumerator Start () {
		while (!Singleton<InitializationManager>.Instance.IsReady()) {
			yield return null;
		}
		StartCoroutine(CheckForTimeLimitedWorlds());
	}


	// Whenever there's a limited machine active, incrementally check for its presence and notify about it.
	private IEnumerator CheckForTimeLimitedWorlds() {

		// Wait until Notify Indicator Manager is ready .
		while (!Singleton<NotifyIndicatorManager>.Instance.IsReady()) {
			yield return null;
		}

		List<Machine> timeLimitedMachines = Singleton<MachineManager>.Instance.GetTimeLimitedMachines(true);
		// A null or empty list ends the coroutine without announcing anything.
		if (timeLimitedMachines == null || timeLimitedMachines.Count == 0)
		{
			// Exit if there's no machine
			yield break;
		}

		// Wait until the tutorial is done
		while (!TutorialHelper.IsTutorialDone())
		{
			yield return null;
		}

		// Wait for each machine to be available and then notify them if active.
		foreach (Machine m in timeLimitedMachines)
		{
			// Ignore this machine check if it's already notified.
			if (alreadyNotifiedMachines.IndexOf(m.id) != -1)
			{
				continue;
			}

			// Wait until the machine is playable
			while (!Singleton<MachineManager>.Instance.IsMachinePlayable (m.id))
			{
				// Polls once per frame. Machines are handled in list order, so later ones wait
				// behind one that is not yet playable.
				yield return null;
			}

			// If it's active, notify about it
			NotifyTimeLimitedMachineIfActive(m);



		}

		// Wait until next check
		double nextCheckTotalSeconds = Singleton<MachineManager>.Instance.GetTotalSecondsToNextTimeLimitedWorld();
		// Zero or negative seconds wait one frame only, so the next pass does not start inside this one.
		if (nextCheckTotalSeconds > 0)
		{
			yield return new WaitForSeconds((float) nextCheckTotalSeconds);
		}
		else
		{
			yield return null;
		}

		StartCoroutine(CheckForTimeLimitedWorlds());
	}

	// Notify a single machine if it's LIVE.
	public void NotifyTimeLimitedMachineIfActive(Machine m)
	{
		// Check if the machine is LIVE
		if (Singleton<MachineManager>.Instance.IsMachineActive(m.id))
		{
			// Notify the machine
			Singleton<NotificationButtonManager>.Instance.Notify(NotificationButtonManager.NotifyButtons.TIME_LIMITED_WORLD, true);

			// Register the machine as already notified.
			alreadyNotifiedMachines.Add(m.id);

			// Call the new time limited machine available event.
			if (OnNewTimeLimitedMachineAvailable != null)
			{
				// Raised only after the id is recorded and the notification button is flagged.
				OnNewTimeLimitedMachineAvailable(m.id);
			}
		}
	}
}
