/*
 * After initialization, instantiates one background per machine as a child, indexes them by
 * machine id and shows the current machine's background. SelectMachineBackground then cross-fades:
 * it fades out the previously shown background, or on the first call every background but the
 * target, then fades in the new one and remembers it in previousMachineId.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WorldBackgroundsController : MonoBehaviour {

    private string previousMachineId;
    private List<WorldBackgroundItemController> backgrounds = new List<WorldBackgroundItemController>();
    /// <summary>
    /// A duplicate machine id makes Dictionary.Add throw during Start.
    /// </summary>
    private Dictionary<string, WorldBackgroundItemController> backgroundsByMachineId = new Dictionary<string, WorldBackgroundItemController>();

    private IEnumerator Start () {

        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }

        foreach (var machine in Singleton<MachineManager>.Instance.GetAllMachines(false)) {
            var asset = AssetHelper.InstantiateAsset(machine.worldBackgroundPrefab, gameObject.transform);
            var component = asset.GetComponent<WorldBackgroundItemController>();
            this.backgrounds.Add(component);
            this.backgroundsByMachineId.Add(machine.id, component);
        }

        this.SelectMachineBackground(Singleton<PlayerManager>.Instance.GetCurrentMachine());
    }
    public void SelectMachineBackground(string machineId) {

        // Selecting the same id again returns early, so no tweens are restarted.
        if (previousMachineId == machineId) {
            return;
        }

        // With no previous selection, every other background fades out so all of them reach a
        // known state regardless of their starting alpha.
        if (!string.IsNullOrEmpty(previousMachineId)) {
            this.backgroundsByMachineId[previousMachineId].DoTransition(false);
        } else {

            foreach (var keyValue in this.backgroundsByMachineId) {
                if (keyValue.Key == machineId) {
                    continue;
                }
                keyValue.Value.DoTransition(false);
            }
        }

        // For an unknown id nothing fades in and the previous id resets to null. For example,
        // selecting "A", then an unknown "X" (A fades out), then "B" fades out everything except B
        // and fades B in.
        if (this.backgroundsByMachineId.ContainsKey(machineId)) {
            this.backgroundsByMachineId[machineId].DoTransition(true);
            this.previousMachineId = machineId;
        } else {
            this.previousMachineId = null;
        }
    }
}
