/*
 * Resolves an item's Resources path from its type and id, and instantiates prefabs under a parent.
 * GetAssetPathForItem looks up coins, gems and in-game currency in DAO data and looks up toys and
 * hats through their managers. It then picks one of the item's asset fields by ItemAssetLocation.
 * The InstantiateAsset overloads chain from type and id, to path, to a loaded prefab.
 */
using System;
using System.Linq;
using UnityEngine;

public static class AssetHelper {
	public static string GetAssetPathForItem (string type, string itemId, ItemAssetLocation itemAssetLocation = ItemAssetLocation.UI) {
		// Plural and singular spellings share a case; a type not listed here, or an id with no
		// match, falls through to the null return.
		switch (type) {
			case "COINS":
			case "COIN":
				Coin coin = DAO.Instance.data.Items.Coin.FirstOrDefault (x => x.id == itemId);
				if (coin != null) {
					return itemAssetLocation == ItemAssetLocation.MINIGAME ? coin.minigameAsset : coin.assetPath;
				}
				break;
			case "GEMS":
			case "GEM":
				Gem gem = DAO.Instance.data.Items.Gem.FirstOrDefault (x => x.id == itemId);
				if (gem != null) {
					return itemAssetLocation == ItemAssetLocation.MINIGAME ? gem.minigameAsset : gem.assetPath;
				}
				break;
			case "TOY":
				Toy toy = ToyManager.Instance.GetToy (itemId);
				if (toy != null) {
					return itemAssetLocation == ItemAssetLocation.MINIGAME ? toy.minigameAsset : toy.asset;
				}
				break;
			case "HAT":
				Hat hat = HatManager.Instance.GetHat (itemId);
				if (hat != null) {
					// Hats have three assets: any location other than COLLECTION or UI, such as
					// MINIGAME, gets minigameAsset.
					if (itemAssetLocation == ItemAssetLocation.COLLECTION) {
						return hat.collectionAsset;
					} else if (itemAssetLocation == ItemAssetLocation.UI) {
						return hat.uiAsset;
					} else {
						return hat.minigameAsset;
					}
				}
				break;
			case "INGAMECURRENCY":
				Currency currency = DAO.Instance.data.Minigame.Currency.FirstOrDefault (x => x.id == itemId);
				if (currency != null) {
					// Currency has no MINIGAME asset here: only COLLECTION picks
					// collectionAssetPath, and both UI and MINIGAME give assetPath.
					return itemAssetLocation == ItemAssetLocation.COLLECTION ? currency.collectionAssetPath : currency.assetPath;
				}
				break;
		}

		return null;
	}

	public static GameObject InstantiateAsset (GameObject original, Transform parent) {
		// Passing false for worldPositionStays keeps the prefab's local position, rotation and
		// scale relative to the new parent.
		return UnityEngine.Object.Instantiate (original, parent, false);
	}

	public static GameObject InstantiateAsset (string assetPath, Transform parent) {
		// A missing asset, or one that is not a GameObject, becomes null here, and Instantiate
		// throws on a null original.
		return UnityEngine.Object.Instantiate (Resources.Load (assetPath) as GameObject, parent, false);
	}

	public static GameObject InstantiateAsset (string type, string itemId, Transform parent, ItemAssetLocation itemAssetLocation = ItemAssetLocation.UI) {
		string assetPath = GetAssetPathForItem (type, itemId, itemAssetLocation);
		return InstantiateAsset (assetPath, parent);
	}

	public static GameObject InstantiateCurrencyAsset (string currencyType, Transform parent) {
		return InstantiateAsset (GetAssetPathForItem ("INGAMECURRENCY", currencyType, ItemAssetLocation.COLLECTION), parent);
	}
}
