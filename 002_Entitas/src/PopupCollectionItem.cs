/*
 * Detail popup for a single toy. It sets the toy's name and description as localization keys,
 * fills the image and rarity stars, then toggles visibility and plays the show animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCollectionItem : PopupBaseController {

    [SerializeField]
    Text title;

    [SerializeField]
    Text description;

    [SerializeField]
    Transform toyPosition;

    [SerializeField]
    PopupAnimationsBehaviour Popup;

    [SerializeField]
    RarityGroupController rgc;

    [SerializeField]
    ToyImageController toyImageController; 

	public void Show(Toy toy)
	{		
		var titleText = toy.name;
		var descriptionText = toy.description;

		// AddUniqueComponent keeps one LocalizeMe per label; the toy's name and description are
		// used as localization keys, not as display text.
		title.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(titleText);
		description.gameObject.AddUniqueComponent<LocalizeMe>().UpdateLocalizationKey(descriptionText);

        toyImageController.Init(toy);

		rgc.SetStars(toy.rarity);

		ToggleVisibility();
		Popup.Show();
	}

	public void ToggleActive()
	{
		ToggleVisibility();
	}

}
