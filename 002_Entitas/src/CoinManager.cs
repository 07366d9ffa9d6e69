/*
 * Looks up Coin records by id in a copy of DAO's coin list, loading the list first if Start has
 * not run; unmatched ids return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinManager : Singleton<CoinManager> {
	private List<Coin> coins;

	public bool ready;

	void Start () {
		coins = new List<Coin> (DAO.Instance.data.Items.Coin);
		ready = true;
	}

	public bool IsReady() {
		return ready;
	}

	public Coin GetOneById (string id) {
		if (!IsReady()) {
			Start();
		}
		foreach (var coin in coins) {
			if(coin.id == id)
				return coin;
		}
		return null;
	}
}
