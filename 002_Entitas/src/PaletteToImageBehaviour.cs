/*
 * Tints every active Image under each listed container with colors drawn from the palette each
 * time the object is enabled. The mode either picks one color for all containers or picks a new
 * one for each container. Any other mode value leaves the images unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaletteToImageBehaviour : MonoBehaviour
{
	[SerializeField] private List<Color> palette;
	[SerializeField] private PaletteBehaviourType howToBehave;

	[SerializeField] private List<GameObject> whereToFindImagesToTint;

	private void OnEnable()
	{
		var rnd = new System.Random();

		if(howToBehave == PaletteBehaviourType.ONE_RANDOM_COLOR_TO_ALL)
		{
			// palette must hold at least one color, because Next(Count) returns an index from 0 to
			// Count-1 and is then used to index the list.
			var randomColor = palette[rnd.Next(palette.Count)];
			foreach(var usedCont in whereToFindImagesToTint)
			{
				ApplyColorToImages(randomColor, usedCont);
			}
		}
		else if(howToBehave == PaletteBehaviourType.ONE_RANDOM_COLOR_TO_EACH)
		{
			foreach (var usedCont in whereToFindImagesToTint)
			{
				// Colors are drawn independently, so two containers can get the same color.
				var randomColor = palette[rnd.Next(palette.Count)];
				ApplyColorToImages(randomColor, usedCont);
			}
		}
	}

	private void ApplyColorToImages(Color randomColor, GameObject container)
	{
		// Passing false skips inactive children. The container's own Image is included if it has
		// one.
		var imagesInContainer = container.GetComponentsInChildren<Image>(false);

		foreach (var img in imagesInContainer)
		{
			img.color = randomColor;
		}
	}
}
