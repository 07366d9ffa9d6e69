/*
 * Builds one page-indicator dot per machine and highlights the selected one by fading. Machines
 * that are not displayable get a null entry instead of a dot, so list indices stay aligned with
 * machine indices. SelectDot can then take the same index as the machine list.
 */
using System.Collections.Generic;
using Jalvinix.Common;
using UnityEngine;

public class DotPagesController : MonoBehaviour {

	// This component must have references to the dots objects and to their containers
	[SerializeField]
	private GameObject dotsContainer;
	[SerializeField]
	private GameObject dotPrefab;

	private List<GameObject> dots = new List<GameObject>();

	public void Init(List<Machine> machines, int selectedDotIndex)
	{
		dots.Clear();
		Utils.RemoveAllChildren(dotsContainer.transform);
		for (int i=0; i<machines.Count; i++)
		{
			GameObject dot = null;

			// Tries to display a dot if the machine is available for playing
			if (Singleton<MachineManager>.Instance.IsTimeLimitedMachineDisplayable(machines[i].id))
			{
				// Each shown dot gets a FadeCanvasGroupBehaviour so SelectDot can tween its
				// opacity.
				dot = AssetHelper.InstantiateAsset(dotPrefab, dotsContainer.transform);

				//Add Controller so that this dot can blink
			    Util.AddUniqueComponent<FadeCanvasGroupBehaviour>(dot);

			}

			// Will generate an empty space for limited machines in case they aren't available
			dots.Add(dot);
		}

		SelectDot(selectedDotIndex);
	}

	public void SelectDot(int newSelectionIndex)
	{
		// Shame on me...
		const float blinkSpeed = 0.15f;

		for (int i=0; i<dots.Count; i++)
		{
			GameObject dot = dots[i];

			// If this dot is not null...
			if (dot != null)
			{
				FadeCanvasGroupBehaviour fadeBehav = dot.GetComponent<FadeCanvasGroupBehaviour>();
				// Get its tween control component
				// Set its opacity value based on wheter it's the current dot or not
				// and give him power to make it happen
				if (i == newSelectionIndex)
				{
					// The selected dot fades to full opacity and the others to 0.5, each over 0.15
					// s.
					fadeBehav.DoFade(1f, blinkSpeed);
				}
				else
				{
					// 0.5 goes through the partial-fade path of FadeCanvasGroupBehaviour, so the
					// dot stays active instead of being deactivated.
					fadeBehav.DoFade(0.5f, blinkSpeed);
				}
			}
		}
	}

}
