/*
 * Holds the gem definitions copied from data in Start and returns one by id or at random; both
 * lookups run Start first if it has not run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GemManagar : Singleton<GemManagar> {
	private List<Gem> gems = new List<Gem>();
	private System.Random rnd = new System.Random ();

	public bool ready;

	void Start () {
		foreach (var gem in DAO.Instance.data.Items.Gem) {
			gems.Add (gem);
		}
		ready = true;
	}

	public bool IsReady() {
		return ready;
	}

	public Gem GetOneRandom () {
		if (!IsReady ()) {
			Start ();
		}
		// Uniform pick; the upper bound of Next is exclusive, so every index is reachable.
		return gems [rnd.Next (0, gems.Count)];
	}

	public Gem GetOneById (string id) {
		if (!IsReady()) {
			Start();
		}
		foreach (var gem in gems) {
			if(gem.id == id)
				return gem;
		}
		return null;
	}
}
