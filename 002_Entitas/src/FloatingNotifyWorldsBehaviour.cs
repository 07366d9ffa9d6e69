/*
 * Shows a machine's toy collection progress on a toast. When the count reaches the total, it
 * switches from the unlocking container to the unlocked one, with a message naming the machine.
 * The machine id is kept so that a tap opens that machine in the world selector.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FloatingNotifyWorldsBehaviour : FloatingNotifyBehaviour
{
	[SerializeField]
	private GameObject unlockingContainer;

	[SerializeField]
	private GameObject unlockedContainer;

	[SerializeField]
	private Text unlockedText;

	[SerializeField]
	private WorldSelectorButtonController worldSelectorButtonController;

	private string machineIdWithProgress;

	public void Init(string machineId, int currentToys, int totalToys)
	{
		machineIdWithProgress = machineId;
		SetProgress(currentToys, totalToys);
		SetOnToastPressed(GoToWorldSelector);
		// For example, 10 of 10 toys counts as unlocked and 9 of 10 as still unlocking.
		bool allToysCollected = currentToys >= totalToys;
		unlockingContainer.SetActive(!allToysCollected);
		unlockedContainer.SetActive(allToysCollected);
		if (allToysCollected && unlockedText != null)
		{
			string localizationText = Singleton<LocalizationManager>.Instance.GetLocalizationText("toast_worlds_unlocked_label");
			// The machine name is looked up and inserted only when the localized label has a {0}
			// placeholder; otherwise the label is shown as it is.
			if (localizationText.Contains("{0}"))
			{
				string machineName = Singleton<LocalizationManager>.Instance.GetLocalizationText(Singleton<MachineManager>.Instance.GetMachine(machineId).machineName);
				unlockedText.text = string.Format(localizationText, machineName);
			}
			else
			{
				unlockedText.text = localizationText;
			}
		}
	}

	public void GoToWorldSelector()
	{
		worldSelectorButtonController.GoToSpecificWorld(machineIdWithProgress);
	}
}
