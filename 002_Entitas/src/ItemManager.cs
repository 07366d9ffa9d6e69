/*
 * Rolls the items a machine hands out. The general roll draws weighted content entries for the
 * current machine and turns each into an egg, coin, gem or pinata from the item data. The typed
 * roll picks uniformly among one machine's entries of a given type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Jalvinix.Common;

public class ItemManager {

	public static MachineItemsData GetItemsForMachine(int amount) {
		var items = new MachineItemsData ();
		var chance = ContentData.GetContentWeightForActualMachine();
		var contents = ContentData.GetContentForActualMachine();
		var probability = new List<int> ();
		var weights = ContentData.GetContentForActualMachine().Select(x => x.weight).ToList();

		for (var i = 0; i < amount; i++) {
			// Each draw is used below as an index into contents, which relies on weights listing
			// the same entries in the same order.
			probability.Add(Utils.ReturnRandomElementWithWeight(weights, chance));
		}

		foreach (var p in probability) {
			var elem = contents[p];
			// Entity types other than these four add nothing, and an id missing from the item data
			// adds null through FirstOrDefault.
			switch (elem.entityType) {
				case "EGG":
					items.eggs.Add (DAO.Instance.data.Items.Egg.FirstOrDefault (x => x.id == elem.entityId));
					break;
				case "COIN":
					items.coins.Add (DAO.Instance.data.Items.Coin.FirstOrDefault (x => x.id == elem.entityId));
					break;
				case "GEM":
					items.gems.Add (DAO.Instance.data.Items.Gem.FirstOrDefault (x => x.id == elem.entityId));
					break;
				case "PINATA":
					var machineId = PlayerManager.Instance.GetCurrentMachineToDisplay();
					// Float division: with 5 of 10 machine toys owned, 0.5 passes and a pinata is
					// added; with 4 of 10 it is skipped. A machine with 0 of 0 toys gives NaN,
					// which fails the test.
					if(((float) ToyManager.Instance.GetOwnedToysThatAppearInTheMachine(machineId)) / ((float) Toy.GetAllToysThatAppearInMachine(machineId).Count) >= 0.5f) {
						// Integer Range excludes its upper bound, so only the first two pinatas
						// can be picked.
						items.pinatas.Add (DAO.Instance.data.Items.Pinata[UnityEngine.Random.Range(0, 2)]);
					} else {
						Debug.Log("No Pinata for you! " + ToyManager.Instance.GetOwnedToysThatAppearInTheMachine(machineId) + "/" + Toy.GetAllToysThatAppearInMachine(machineId).Count);
					}
					break;
			}
		}

		return items;
	}

	public static MachineItemsData GetItemsForMachineByType(int amount, string machineId, string type) {
		var items = new MachineItemsData ();
		var contentData = ContentData.GetContentForMachineByType (machineId, type);
		for (var i = 0; i < amount; i++) {
			// Uniform pick over this type's entries; types other than COIN and GEM add nothing.
			var index = Random.Range (0, contentData.Count);
			switch (type) {
			case "COIN":				
				items.coins.Add( DAO.Instance.data.Items.Coin.FirstOrDefault (x => x.id == contentData [index].entityId) );
				break;
			case "GEM":				
				items.gems.Add( DAO.Instance.data.Items.Gem.FirstOrDefault (x => x.id == contentData [index].entityId) );
				break;
			}
		}
		return items;
	}
}
