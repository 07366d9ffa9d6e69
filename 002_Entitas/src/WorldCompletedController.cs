/*
 * Shows or hides a completion container. After initialization it subscribes to the machine
 * manager's collection-completed event, and every such event shows the container. The initial
 * state is shown only when all puzzles are complete and the current machine's collection is
 * complete. OnDestroy removes the subscription.
 */
using System.Collections;
using UnityEngine;

public class WorldCompletedController : MonoBehaviour {

    [SerializeField]
    private GameObject onCompletedContainer;

    private IEnumerator Start() {
        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }
        if (Singleton<MachineManager>.Instance != null) {
            Singleton<MachineManager>.Instance.OnMachineCollectionCompleted += DisplayCompletedStuff;
        }

		// Both conditions must be true for the container to show at start.
		DisplayWorldCompleted(Singleton<PlayerManager>.Instance.AreAllPuzzleCompletedForMachine(null)
			&& Singleton<MachineManager>.Instance.IsMachineCollectionCompleted(Singleton<PlayerManager>.Instance.GetCurrentMachine(), false)
		);
    }
    
    /// <summary>
    /// The machine id is ignored, so completing any collection shows the container.
    /// </summary>
    private void DisplayCompletedStuff(string machineId) {
        DisplayWorldCompleted(true);
    }

    public void DisplayWorldCompleted (bool show) {
        onCompletedContainer.SetActive(show);
    }

    /// <summary>
    /// Unsubscribing stops the manager from calling into a destroyed component.
    /// </summary>
    private void OnDestroy() {
        if (Singleton<MachineManager>.Instance != null) {
            Singleton<MachineManager>.Instance.OnMachineCollectionCompleted -= DisplayCompletedStuff;
        }
    }
}
