/*
 * Drives the main-scene button that leads to the current time-limited world. Once initialization
 * is ready, it takes the machine MachineManager returns for index -1, spawns that machine's
 * sticker and starts a countdown to its end time. If there is no such machine, the button destroys
 * itself. A tap moves the player to that world unless they are already in it. When the countdown
 * reaches zero, the button moves the player there and removes itself.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(WorldSelectorButtonController))]
public class TimeLimitedWorldSelectorButtonController : MonoBehaviour {

	[SerializeField]
	private GameObject stickerContainer;

	[SerializeField]
	private TimerBehaviour timer;

	private string currentMachineId;
	private WorldSelectorButtonController buttonController;
	
	void Awake()
	{
		buttonController = GetComponent<WorldSelectorButtonController>();
		if (buttonController == null)
		{
			// Covers the case where no WorldSelectorButtonController was found on this object.
			buttonController = Util.AddUniqueComponent<WorldSelectorButtonController>(this.gameObject);
		}
	}
	
	private IEnumerator Start () {
		// Wait until Initialization Manager is ready.
		while (!Singleton<InitializationManager>.Instance.IsReady()) {
			yield return null;
		}

		Init();
	}

	private void Init()
	{
		Machine m = Singleton<MachineManager>.Instance.GetTimeLimitedMachineByIndex(-1);

		// For some reason there's no a time limited world available at the moment
		if (m == null)
		{
			Destroy(this.gameObject);
			return;
		}

		this.currentMachineId = m.id;

		if (stickerContainer != null)
		{
			// spawn sticker for the current time limited world
			AssetHelper.InstantiateAsset(m.mainSceneStickerIconPrefab, stickerContainer.transform);
		}

		if (timer != null)
		{
			timer.StartCountdown(m.timeLimitedEndParsed, 1f, null);
			// Subscribed after the countdown starts; both steps are skipped when no timer is
			// assigned.
			timer.OnTimerReachedZero += this.OnTimerReachedZero;
		}
	}
	

	// User tapped the highlighted button, with flashy effects and the sticker
	public void OnTimeLimitedWorldButtonTap()
	{
		// Avoid user from trying to enter the already current machine
		if (Singleton<PlayerManager>.Instance.GetCurrentMachine() == this.currentMachineId)
		{
			return;
		}

		GoToTimeLimitedWorld();
	}

	private void GoToTimeLimitedWorld()
	{
		buttonController.GoToSpecificWorld(currentMachineId);
	}

	private void OnTimerReachedZero()
	{
		// Unlike the tap path, this does not check whether the player is already in that machine.
		GoToTimeLimitedWorld();
		Destroy(this.gameObject);
	}
}
