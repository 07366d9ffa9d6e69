/*
 * Compares two data sets assigned in the Inspector and writes their differences to the Unity
 * console when the component starts. It works through the item categories in turn: eggs, duplicate
 * rewards, gems, piñatas, puzzle items, coins, toys and hats. For each one it copies the first
 * set's list into a scratch model, walks the second set's list, matches entries by id, logs
 * entries whose listed fields differ, and removes each match from the scratch copy. Whatever stays
 * in the scratch copy has an id found only in the first set. Neither input is changed; the only
 * output is log lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompareDatamodel : MonoBehaviour {

	/// <summary>
	/// Reference set whose lists are copied and then consumed. Each of its Items lists must be
	/// non-null, because new List&lt;T&gt;(null) throws ArgumentNullException before that category
	/// is compared.
	/// </summary>
	public Datamodel first;
	/// <summary>
	/// Set that is scanned entry by entry; the indices printed in the log are positions in these
	/// lists.
	/// </summary>
	public Datamodel second;

	/// <summary>
	/// Scratch model holding working copies of the first set's lists. Entries are removed as they
	/// are matched, so only first-only ids survive each pass.
	/// </summary>
	private Datamodel missingInFirst;
	private Datamodel missingInSecond;

	// Use this for initialization
	void Start () {
		Debug.Log("ComparingDataModels");
		// Only the egg lists get this up-front count check; for the other categories a size
		// difference shows only through the not found and not repeated lines.
		if(first.Items.Egg.Count != second.Items.Egg.Count){
			Debug.Log("Different amount of Items: " + first.Items.Egg.Count + " != "+ second.Items.Egg.Count);
		}

		missingInFirst = new Datamodel();
		missingInFirst.Items = new Items();

		// The copy keeps first's own list intact while matched entries are removed from this one.
		missingInFirst.Items.Egg = new List<Egg>(first.Items.Egg);
		Debug.Log("***EGG***");
		// Example: first holds ids A, B, C and second holds B, D. B matches and is removed from
		// the copy, D logs not found, and the trailing loop reports A and C.
		for (int i = 0; i < second.Items.Egg.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.Egg.Count; j++) {
				// Ids are the match key. If second contains the same id twice, each occurrence
				// consumes a separate entry of first, so the surplus copy logs not found.
				if (second.Items.Egg[i].id == missingInFirst.Items.Egg[j].id) {
					found = true;
					// Only the fields listed here are compared, so a field left out of this
					// condition can differ without producing any log line. The log line names the
					// id but not which field differs.
					if (second.Items.Egg[i].rarity != missingInFirst.Items.Egg[j].rarity ||
						second.Items.Egg[i].assetPath != missingInFirst.Items.Egg[j].assetPath ||
						second.Items.Egg[i].minigameAsset != missingInFirst.Items.Egg[j].minigameAsset ||
						second.Items.Egg[i].timer != missingInFirst.Items.Egg[j].timer ||
						second.Items.Egg[i].contentAmount != missingInFirst.Items.Egg[j].contentAmount ||
						second.Items.Egg[i].contentId != missingInFirst.Items.Egg[j].contentId ||
						second.Items.Egg[i].coinCost != missingInFirst.Items.Egg[j].coinCost ||
						second.Items.Egg[i].eggDescription != missingInFirst.Items.Egg[j].eggDescription ||
						second.Items.Egg[i].eggRewardOnDuplicateId != missingInFirst.Items.Egg[j].eggRewardOnDuplicateId ||
						second.Items.Egg[i].guaranteeToyOnDuplicateChance != missingInFirst.Items.Egg[j].guaranteeToyOnDuplicateChance) {
						Debug.Log(i + ".-" + second.Items.Egg[i].id + " not the same");
					}
					// Removing the match and breaking at once avoids walking on over shifted
					// indices and stops one first entry from matching twice.
					missingInFirst.Items.Egg.RemoveAt(j);
					break;
				}
			}
			if(!found){
				Debug.Log(i + ".- Second: " + second.Items.Egg[i].id + " not found");
			}
		}
		// Anything still in the copy had no id match in second.
		for (int j = 0; j < missingInFirst.Items.Egg.Count; j++) {
			Debug.Log("First: "+missingInFirst.Items.Egg[j].id + " not repeated...");
		}

		// The same match, compare and remove pass repeats for every category below; only the list
		// and the compared fields change.
		missingInFirst.Items.EggRewardOnDuplicate = new List<EggRewardOnDuplicate>(first.Items.EggRewardOnDuplicate);
		Debug.Log("***EGG REWARD ON DUPLICATE***");
		for (int i = 0; i < second.Items.EggRewardOnDuplicate.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.EggRewardOnDuplicate.Count; j++) {
				if (second.Items.EggRewardOnDuplicate[i].id == missingInFirst.Items.EggRewardOnDuplicate[j].id) {
					found = true;
					if (second.Items.EggRewardOnDuplicate[i].amountOfToys != missingInFirst.Items.EggRewardOnDuplicate[j].amountOfToys ||
						second.Items.EggRewardOnDuplicate[i].rewardOnDuplicate != missingInFirst.Items.EggRewardOnDuplicate[j].rewardOnDuplicate) {
						Debug.Log(i + ".-" + second.Items.EggRewardOnDuplicate[i].id + " not the same");
					}
					missingInFirst.Items.EggRewardOnDuplicate.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.EggRewardOnDuplicate[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.EggRewardOnDuplicate.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.EggRewardOnDuplicate[j].id + " not repeated...");
		}
		
		missingInFirst.Items.Gem = new List<Gem>(first.Items.Gem);
		Debug.Log("***Gem***");
		for (int i = 0; i < second.Items.Gem.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.Gem.Count; j++) {
				if (second.Items.Gem[i].id == missingInFirst.Items.Gem[j].id) {
					found = true;
					// Gems are compared only on their asset paths and gemsAmount.
					if (second.Items.Gem[i].assetPath != missingInFirst.Items.Gem[j].assetPath ||
						second.Items.Gem[i].minigameAsset != missingInFirst.Items.Gem[j].minigameAsset ||
						second.Items.Gem[i].gemsAmount != missingInFirst.Items.Gem[j].gemsAmount) {
						Debug.Log(i + ".-" + second.Items.Gem[i].id + " not the same");
					}
					missingInFirst.Items.Gem.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.Gem[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.Gem.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.Gem[j].id + " not repeated...");
		}
		
		missingInFirst.Items.Pinata = new List<Pinata>(first.Items.Pinata);
		Debug.Log("***Pinata***");
		for (int i = 0; i < second.Items.Pinata.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.Pinata.Count; j++) {
				if (second.Items.Pinata[i].id == missingInFirst.Items.Pinata[j].id) {
					found = true;
					// Both onUseVfx and OnDestroyVfx are compared despite their different
					// capitalisation.
					if (second.Items.Pinata[i].assetPath != missingInFirst.Items.Pinata[j].assetPath ||
						second.Items.Pinata[i].minigameAsset != missingInFirst.Items.Pinata[j].minigameAsset ||
						second.Items.Pinata[i].time != missingInFirst.Items.Pinata[j].time ||
						second.Items.Pinata[i].maxTaps != missingInFirst.Items.Pinata[j].maxTaps ||
						second.Items.Pinata[i].rewardId != missingInFirst.Items.Pinata[j].rewardId ||
						second.Items.Pinata[i].onUseVfx != missingInFirst.Items.Pinata[j].onUseVfx ||
						second.Items.Pinata[i].OnDestroyVfx != missingInFirst.Items.Pinata[j].OnDestroyVfx) {
						Debug.Log(i + ".-" + second.Items.Pinata[i].id + " not the same");
					}
					missingInFirst.Items.Pinata.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.Pinata[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.Pinata.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.Pinata[j].id + " not repeated...");
		}

		missingInFirst.Items.PuzzleItem = new List<PuzzleItem>(first.Items.PuzzleItem);
		Debug.Log("***PuzzleItem***");
		for (int i = 0; i < second.Items.PuzzleItem.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.PuzzleItem.Count; j++) {
				if (second.Items.PuzzleItem[i].id == missingInFirst.Items.PuzzleItem[j].id) {
					found = true;
					if (second.Items.PuzzleItem[i].assetPath != missingInFirst.Items.PuzzleItem[j].assetPath ||
						second.Items.PuzzleItem[i].minigameAsset != missingInFirst.Items.PuzzleItem[j].minigameAsset ||
						second.Items.PuzzleItem[i].amount != missingInFirst.Items.PuzzleItem[j].amount) {
						Debug.Log(i + ".-" + second.Items.PuzzleItem[i].id + " not the same");
					}
					missingInFirst.Items.PuzzleItem.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.PuzzleItem[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.PuzzleItem.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.PuzzleItem[j].id + " not repeated...");
		}

		missingInFirst.Items.Coin = new List<Coin>(first.Items.Coin);
		Debug.Log("***Coin***");
		for (int i = 0; i < second.Items.Coin.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.Coin.Count; j++) {
				if (second.Items.Coin[i].id == missingInFirst.Items.Coin[j].id) {
					found = true;
					if (second.Items.Coin[i].assetPath != missingInFirst.Items.Coin[j].assetPath ||
						second.Items.Coin[i].minigameAsset != missingInFirst.Items.Coin[j].minigameAsset||
						second.Items.Coin[i].coinsAmount != missingInFirst.Items.Coin[j].coinsAmount) {
						Debug.Log(i + ".-" + second.Items.Coin[i].id + " not the same");
					}
					missingInFirst.Items.Coin.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.Coin[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.Coin.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.Coin[j].id + " not repeated...");
		}

		missingInFirst.Items.Toy = new List<Toy>(first.Items.Toy);
		Debug.Log("***Toy***");
		for (int i = 0; i < second.Items.Toy.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.Toy.Count; j++) {
				if (second.Items.Toy[i].id == missingInFirst.Items.Toy[j].id) {
					found = true;
					// Toys compare machineId as well, so a toy assigned to another machine shows
					// as not the same.
					if (second.Items.Toy[i].machineId != missingInFirst.Items.Toy[j].machineId ||
						second.Items.Toy[i].asset != missingInFirst.Items.Toy[j].asset ||
						second.Items.Toy[i].name != missingInFirst.Items.Toy[j].name ||
						second.Items.Toy[i].description != missingInFirst.Items.Toy[j].description ||
						second.Items.Toy[i].freeCoins != missingInFirst.Items.Toy[j].freeCoins ||
						second.Items.Toy[i].timeToGetFreeCoins != missingInFirst.Items.Toy[j].timeToGetFreeCoins ||
						second.Items.Toy[i].rarity != missingInFirst.Items.Toy[j].rarity ||
						second.Items.Toy[i].checklist != missingInFirst.Items.Toy[j].checklist ||
						second.Items.Toy[i].sortOrder != missingInFirst.Items.Toy[j].sortOrder ||
						second.Items.Toy[i].minigameAsset != missingInFirst.Items.Toy[j].minigameAsset ||
						second.Items.Toy[i].rewardOnDuplicateId != missingInFirst.Items.Toy[j].rewardOnDuplicateId) {
						Debug.Log(i + ".-" + second.Items.Toy[i].id + " not the same");
					}
					missingInFirst.Items.Toy.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.Toy[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.Toy.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.Toy[j].id + " not repeated...");
		}

		missingInFirst.Items.Hat = new List<Hat>(first.Items.Hat);
		Debug.Log("***Hat***");
		for (int i = 0; i < second.Items.Hat.Count; i++) {
			bool found = false;
			for (int j = 0; j < missingInFirst.Items.Hat.Count; j++) {
				if (second.Items.Hat[i].id == missingInFirst.Items.Hat[j].id) {
					found = true;
					// Hats also compare price, currency and iap, so a price change on its own
					// produces a not the same line.
					if (second.Items.Hat[i].collectionAsset != missingInFirst.Items.Hat[j].collectionAsset ||
						second.Items.Hat[i].uiAsset != missingInFirst.Items.Hat[j].uiAsset ||
						second.Items.Hat[i].minigameAsset != missingInFirst.Items.Hat[j].minigameAsset ||
						second.Items.Hat[i].name != missingInFirst.Items.Hat[j].name ||
						second.Items.Hat[i].description != missingInFirst.Items.Hat[j].description ||
						second.Items.Hat[i].howToUnlock != missingInFirst.Items.Hat[j].howToUnlock ||
						second.Items.Hat[i].iap != missingInFirst.Items.Hat[j].iap ||
						second.Items.Hat[i].buyPrice != missingInFirst.Items.Hat[j].buyPrice ||
						second.Items.Hat[i].buyCurrency != missingInFirst.Items.Hat[j].buyCurrency ||
						second.Items.Hat[i].sortOrder != missingInFirst.Items.Hat[j].sortOrder ||
						second.Items.Hat[i].rarity != missingInFirst.Items.Hat[j].rarity ||
						second.Items.Hat[i].machineId != missingInFirst.Items.Hat[j].machineId ||
						second.Items.Hat[i].rewardOnDuplicateId != missingInFirst.Items.Hat[j].rewardOnDuplicateId) {
						Debug.Log(i + ".-" + second.Items.Hat[i].id + " not the same");
					}
					missingInFirst.Items.Hat.RemoveAt(j);
					break;
				}
			}
			if (!found) {
				Debug.Log(i + ".- Second: " + second.Items.Hat[i].id + " not found");
			}
		}
		for (int j = 0; j < missingInFirst.Items.Hat.Count; j++) {
			Debug.Log("First: " + missingInFirst.Items.Hat[j].id + " not repeated...");
		}

		// Printed after all categories even when nothing differed, marking the end of this
		// component's output.
		Debug.Log("Finished comparing dataModels");
	}
}
