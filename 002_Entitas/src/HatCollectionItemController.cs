/*
 * One hat slot in the collection grid: SetHat fills it and instantiates the hat's collection
 * prefab, while the locked and isSelected properties switch their indicator objects. A
 * recently-unlocked badge shows for owned, unseen hats. The hat is marked seen when the slot is
 * clicked or disabled.
 */
using System;
using UnityEngine;

public class HatCollectionItemController : MonoBehaviour {
	[SerializeField] private GameObject selectedGO;
	[SerializeField] private GameObject lockIcon;
	[SerializeField] private GameObject hatContainer;
	[SerializeField] private GameObject recentlyUnlocked;
	[SerializeField] private GameObject boughtWithMoney;

	[HideInInspector]
	public Hat hat;

	private bool _locked = true;
	private bool _isSelected = false;
	private Action onSelect;

	public bool locked {
		get {
			return _locked;
		}

		set {
			_locked = value;
			lockIcon.SetActive (_locked);
		}
	}

	public bool isSelected {
		get {
			return _isSelected;
		}
		set {
			_isSelected = value;
			selectedGO.SetActive (_isSelected);
		}
	}

	public void OnCollectionItemClick () {
		if (onSelect != null) {
			isSelected = true;

			// Only an owned hat that is still showing its badge is marked seen here.
			if (recentlyUnlocked.activeSelf && !locked) {
				recentlyUnlocked.SetActive (false);
				PlayerManager.Instance.MarkHatSeen (hat.id);
			}

			onSelect ();
		}
	}

	public void SetHat (Hat hat, bool locked, bool selected, Action onSelect = null) {
		this.hat = hat;
		this.locked = locked;
		this.isSelected = selected;
		this.onSelect = onSelect;

		// The buy marker shows only for locked hats with an iap id; HasBeenBought hides it.
		boughtWithMoney.SetActive (!string.IsNullOrEmpty (hat.iap) && locked);
		recentlyUnlocked.SetActive (!PlayerManager.Instance.IsHatSeen (hat.id) && !this.locked);

		GameObject hatGO = Instantiate (Resources.Load (hat.collectionAsset) as GameObject, hatContainer.transform, false);
		hatGO.name = hat.id;
	}

	public void HasBeenBought () {
		boughtWithMoney.SetActive (false);
	}

	public void OnDisable () {
		// Leaving the view also counts as seeing an owned hat, so its badge shows for one viewing
		// only.
		if (!PlayerManager.Instance.IsHatSeen (hat.id) && !locked) {
			PlayerManager.Instance.MarkHatSeen (hat.id);
		}
	}
}
