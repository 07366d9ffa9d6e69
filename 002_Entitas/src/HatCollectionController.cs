/*
 * Builds one page of the hat collection grid and keeps its selection. ShowHatsInRange destroys the
 * old items and instantiates an item for each hat in the range, all locked and unselected, named
 * by hat id and recorded in preShownHatsIds. It then re-marks the owned ones through
 * AddItemToCollection and ShowHat, which find items by name. Selection goes through SelectHat,
 * which clears every item, marks one, tells the hat selector popup and remembers the item in
 * previousSelectedItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HatCollectionController : MonoBehaviour {
	[SerializeField] private GameObject collectionItemPrefab;
	[SerializeField] private GameObject GridContent;
	[SerializeField] private Color colorWhenBlack;

	public PopupHatSelectorController hatSelectorController;

	public HatCollectionItemController previousSelectedItem;

	/// <summary>
	/// Ids of the owned hats shown on the current page; SelectHatWithId acts only on these.
	/// </summary>
	private List<string> hatIds = new List<string> ();
	/// <summary>
	/// Ids of every hat given an item on the current page, owned or not.
	/// </summary>
	private List<string> preShownHatsIds = new List<string> ();

	public void AddItemToCollection (string hatId) {
		// Duplicates are ignored, so each hat is re-marked once per page.
		if (hatIds.IndexOf (hatId) == -1) {
			hatIds.Add (hatId);
			ShowHat (hatId);
		}
	}

	public void ShowHat (string hatId, bool forceSelection = false) {
		Transform itemTransform = GridContent.transform.Find (hatId);
		if (itemTransform != null) {
			HatCollectionItemController itemController = itemTransform.gameObject.GetComponent<HatCollectionItemController> ();
			// forceSelection marks the item even when it is not the equipped hat.
			bool isSelected = PlayerManager.Instance.GetCurrentHatId () == hatId || forceSelection;
			itemController.isSelected = isSelected;
			itemController.locked = !HatManager.Instance.PlayerOwnsThisHat (hatId);

			if (isSelected) {
				previousSelectedItem = itemController;
			}
		}
	}

	public void ShowHatsInRange (int from, int count) {
		ClearAllHatsShown ();
		// Cleared along with the grid, so owned hats from the previous page are not treated as
		// shown.
		hatIds.Clear ();

		FillAllSlotsWithBlackVersionOfAssets (from, count);

		List<string> owendHats = PlayerManager.Instance.GetOwnedHats ();
		foreach (string hatId in owendHats) {
			if (preShownHatsIds.IndexOf (hatId) != -1) {
				AddItemToCollection (hatId);
			}
		}
	}

	public List<Hat> GetHatsInRange (int _from = -1, int count = -1) {
		List<Hat> allHats = HatManager.Instance.GetAllHats ();
		if (_from != -1 && count != -1) {
			// With 25 hats, from 20 and count 10, count becomes 5 and the page holds hats 20 to
			// 24; -1 in either argument returns all hats.
			count = Mathf.Min (allHats.Count - _from, count);
			List<Hat> hatList = new List<Hat> (count);
			for (int i = _from; i < _from + count; i++) {
				hatList.Add (allHats [i]);
			}
			allHats = hatList;
		}
		return allHats;
	}

	private void FillAllSlotsWithBlackVersionOfAssets (int _from = -1, int count = -1) {
		// Giving only one of the two as -1 builds nothing; giving both as -1 shows all hats.
		if ((_from != -1 && count == -1) || (_from == -1 && count != -1)) {
			return;
		}

		List<Hat> allHats = GetHatsInRange (_from, count);

		preShownHatsIds.Clear ();

		foreach (Hat hat in allHats) {
			GameObject item = Instantiate (collectionItemPrefab, GridContent.transform, false);
			HatCollectionItemController itemController = item.GetComponent<HatCollectionItemController> ();

			bool isLocked = !HatManager.Instance.PlayerOwnsThisHat (hat.id);

			bool isSelected = false;

			itemController.SetHat (hat, isLocked, isSelected, delegate {
				SelectHat (itemController, hat);
			});

			item.name = hat.id;
			preShownHatsIds.Add (hat.id);
		}

		// The remembered item, kept across pages, takes priority over the equipped hat.
		if (previousSelectedItem != null) {
			SelectHatWithId (previousSelectedItem.hat.id);
		} else {
			SelectHatWithId (PlayerManager.Instance.GetCurrentHatId ());
		}
	}

	public void SelectHatWithId (string hatId) {
		if (hatIds.IndexOf (hatId) != -1) {
			Hat hat = HatManager.Instance.GetHat (hatId);
			Transform itemTransform = GridContent.transform.Find (hat.id);
			if (itemTransform != null) {
				HatCollectionItemController itemController = itemTransform.gameObject.GetComponent<HatCollectionItemController> ();
				SelectHat (itemController, hat);
			}
		}
	}

	private void SelectHat (HatCollectionItemController selectedItem, Hat hatData) {
		SelectAllTheItemsInTheGrid ();
		selectedItem.isSelected = true;
		if (hatSelectorController != null) {
			hatSelectorController.ShowSelectedHat (hatData.id);
		}
		previousSelectedItem = selectedItem;
	}

	public void ClearAllHatsShown () {
		foreach (Transform item in GridContent.transform) {
			Destroy (item.gameObject);
		}
		// Destroy waits for the frame's end: detached, the old items are not found in place of a page shown now.
		GridContent.transform.DetachChildren ();
	}

	/// <summary>
	/// Leaves no item marked, so SelectHat can then mark exactly one.
	/// </summary>
	private void SelectAllTheItemsInTheGrid (bool shouldSelect = false) {
		foreach (Transform item in GridContent.transform) {
			HatCollectionItemController itemController = item.gameObject.GetComponent<HatCollectionItemController> ();
			if ((itemController != null) && itemController.isSelected) {
				itemController.isSelected = false;
			}
		}
	}
}
