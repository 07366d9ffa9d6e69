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
		bool flag = currentToys >= totalToys;
		unlockingContainer.SetActive(!flag);
		unlockedContainer.SetActive(flag);
		if (flag && unlockedText != null)
		{
			string localizationText = Singleton<LocalizationManager>.Instance.GetLocalizationText("toast_worlds_unlocked_label");
			if (localizationText.Contains("{0}"))
			{
				string localizationText2 = Singleton<LocalizationManager>.Instance.GetLocalizationText(Singleton<MachineManager>.Instance.GetMachine(machineId).machineName);
				unlockedText.text = string.Format(localizationText, localizationText2);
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
