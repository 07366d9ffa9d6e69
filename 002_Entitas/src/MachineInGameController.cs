/*
 * Once initialization is ready, runs Utils.RemoveAllChildren on this transform and adds the claw
 * machine prefab of the player's current machine, loaded from Resources, as a child.
 */
using System.Collections;
using Jalvinix.Common;
using UnityEngine;

public class MachineInGameController : MonoBehaviour {
	private IEnumerator Start () {
		while (!InitializationManager.Instance.IsReady ()) {
			yield return null;
		}
		Init ();
	}

	private void Init () {
		Machine machineData = MachineManager.Instance.GetMachine (PlayerManager.Instance.GetCurrentMachine ());
		Utils.RemoveAllChildren (transform);
		Instantiate (Resources.Load (machineData.clawMachineAssetPath) as GameObject, transform, false);
	}
}
