/*
 * Grants rewards looked up by key and queues the popups that show them. The public entry points
 * turn a key into a list of Reward entries: all of them, a random subset, or unowned hats and toys
 * first. They pass that list to the private RewardPlayer, which credits each entry by type and
 * then hands the list to DisplayRewards. DisplayRewards shows the first reward's popup at once and
 * stores the rest in a shared queue. ManageRewards, hooked to PopupBaseController.OnPopupClose in
 * Start, runs one queued popup per closed popup. Duplicate toys and hats go to
 * TryToGiveOnDuplicateReward, which calls back into the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This object is responsible for managing rewards.
/// </summary>
public class RewardManager : Singleton<RewardManager>
{
    /// <summary>
    /// Coin and gem popup controllers, fetched anew on every RewardPlayer call. DisplayRewards
    /// reads them without fetching, so a direct DisplayRewards call for coins or gems relies on an
    /// earlier RewardPlayer call.
    /// </summary>
    PopupGetCoinController pugcc;
    PopupGetGemController puggc;

    const string puzzlePieceKey = "REWARD_PUZZLE_PIECE";
    /// <summary>
    /// Pending display actions, oldest first; shared by every DisplayRewards call and drained one
    /// per popup close.
    /// </summary>
    List<Action> queue = new List<Action>();

    private void Start() {
        // Each popup close runs the next queued reward display.
        PopupBaseController.OnPopupClose += ManageRewards;
    }


    /// <summary>
    /// Gives a reward to a player
    /// </summary>
    /// <param name="key">The key of the reward</param>
    public List<Reward> RewardPuzzlePieceToPlayer()
    {
        return RewardPlayer(puzzlePieceKey);
    }

    /// <summary>
    /// Gives a reward to a player
    /// </summary>
    /// <param name="key">The key of the reward</param>
    public List<Reward> RewardPlayer(string key)
    {
        List<Reward> rewards = Reward.GetRewardsById(key);
        return RewardPlayer(rewards);
    }

    /// <summary>
    /// Gives a reward to a player
    /// </summary>
    /// <param name="key">The key of the reward</param>
    /// <param name="amount">Amount of get random rewards from the key</param>
    /// <returns></returns>
    public List<Reward> RewardPlayerRandomAmountOfRewards(string key, int amount = 1, bool displayReward = true)
    {
        List<Reward> rewards = Reward.GetRandomRewardById(key, amount);
        return RewardPlayer(rewards, displayReward);
    }

    /// <summary>
    /// Adds a unique reward to the player if available or reward random itens.
    /// </summary>
    /// <param name="key">Key to pull rewards from.</param>
    /// <param name="amount">Amount of rewards to give.</param>
    /// <returns></returns>
    public List<Reward> RewardPlayerUniqueReward(string key, int amount = 1, bool displayReward = true)
    {
        List<Reward> uniqueRewards = GetUniqueRewardsByKey(key);
        // Unowned hats and toys from the key take priority; the whole key is drawn from only when
        // the player owns all of them or the key has none.
        if (uniqueRewards.Count > 0)
        {
            return RewardPlayer(Reward.GetRandomRewardById(uniqueRewards, amount), displayReward);
        }
        return RewardPlayerRandomAmountOfRewards(key, amount, displayReward);
    }

    /// <summary>
    /// Gets unique rewards by given key and possessions of user. Will return unique hats and unique toys.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public List<Reward> GetUniqueRewardsByKey(string key)
    {
        List<Reward> uniqueRewards = new List<Reward>();
        List<Reward> keyRewards = Reward.GetRewardsById(key);
        // Only HAT and TOY entries can count as unique; every other type is skipped.
        foreach (Reward reward in keyRewards)
        {
            if (reward.type == "HAT" && !Singleton<PlayerManager>.Instance.HasHat(reward.itemId))
            {
                uniqueRewards.Add(reward);
            }
            else if (reward.type == "TOY" && !Singleton<PlayerManager>.Instance.HasItem(reward.itemId))
            {
                uniqueRewards.Add(reward);
            }
        }
        return uniqueRewards;
    }

	/// <summary>
	/// Debugs the rewards to player.
	/// </summary>
	/// <param name="rewards">Rewards.</param>
	public void RewardPlayerDebug(List<Reward> rewards) {
	}

    /// <summary>
    /// Gives a list of rewards to the player.
    /// </summary>
    /// <param name="rewards">Rewards</param>
    /// <param name="displayReward">Should display the reward before giving?</param>
    private List<Reward> RewardPlayer(List<Reward> rewards, bool displayReward = true)
    {
        // Both popups must exist under these names, since GetPopup returns null otherwise and
        // calling GetComponent on null throws.
        pugcc = Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>();
        puggc = Singleton<PopupManager>.Instance.GetPopup("PopupGetGem").GetComponent<PopupGetGemController>();

        // Toy and hat ids granted as new, which DisplayRewards uses to decide which popups to
        // show; removeIndex holds the positions of puzzle entries to drop from the returned list.
        List<string> showToyReward = new List<string>();
        List<string> showHatReward = new List<string>();
        List<int> removeIndex = new List<int>();
        // index tracks each entry's position, including types with no case, so removeIndex matches
        // list positions.
        int index = 0;

        //Separate rewards by category: coins, gems, toys
        foreach (Reward reward in rewards)
        {
            switch (reward.type)
            {
                case "COINS":
                case "COIN":
                    {
                        // The fixed-amount path applies when LastEggToOpen is DAILYCHECKLIST or
                        // DailySpin, or the item is COIN_3000_REWARD; any other coin reward is
                        // scaled from the egg named by LastEggToOpen (default EGG_001).
                        if (PlayerPrefs.GetString("LastEggToOpen", "EGG_001") == "DAILYCHECKLIST" || reward.itemId == "COIN_3000_REWARD" || PlayerPrefs.GetString("LastEggToOpen", "EGG_001") == "DailySpin")
                        {
                            // Give specific amount of coins, 
                            // Can be Daily Checklist reward
                            // Can be 3000 coins reward
                            if (reward.itemId == "COIN_3000_REWARD")
                            {
                                // Forcing quantity to 1 makes the grant exactly the item's
                                // coinsAmount.
                                reward.quantity = 1;
                            }
                            Coin coin;
                            // For the daily spin, Random.Range(0, 100) yields 0 to 99; values 51
                            // to 99 (49 of 100) give 25 coins and the rest give 50. The choice is
                            // saved as SpinCoins so the display shows the same number.
                            if (PlayerPrefs.GetString("LastEggToOpen", "EGG_001") == "DailySpin")
                            {
                                // if is daily spin bonus
                                int spinCoins = UnityEngine.Random.Range(0, 100) > 50 ? 25 : 50;
                                PlayerPrefs.SetInt("SpinCoins", spinCoins);

                                coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == reward.itemId), spinCoins);
                                int finalCoins = coin.coinsAmount;

                                Singleton<PlayerManager>.Instance.GiveCoins(finalCoins, true, false);
                            }
                            else
                            {
                                coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == reward.itemId));
                                // Example: an item with coinsAmount 100 and quantity 3 grants 300.
                                int finalCoins = coin.coinsAmount * reward.quantity;

                                Singleton<PlayerManager>.Instance.GiveCoins(finalCoins, true, false);
                            }
                        }
                        else
                        {
                            Egg egg = Singleton<EggManager>.Instance.GetOneById(PlayerPrefs.GetString("LastEggToOpen", "EGG_001"));

                            // maxCost comes from how many toys the player has collected under the
                            // first segment of the egg's assetPath, uppercased (an assetPath of
                            // "abc/def" gives "ABC"), together with the egg's rarity and a factor
                            // of 0.99.
                            float maxCost = EggTime.GetCoinCost(Singleton<PlayerManager>.Instance.GetcollectedToys(egg.assetPath.Split('/')[0].ToUpper()).Count, egg.rarity, 0.99f, egg.assetPath.Split('/')[0].ToUpper());
                            List<string> rarities = new List<string>() { "COMMON", "RARE", "EPIC", "LEGENDARY" };

                            // Per-rarity share of maxCost, indexed in the order of rarities;
                            // egg.rarity must be one of those four names, because IndexOf returns
                            // -1 otherwise and the array access throws.
                            float[] min = { 0.1f, 0.15f, 0.15f, 0.15f };
                            float[] max = { 0.2f, 0.25f, 0.3f, 0.3f };
                            int currentRarity = rarities.IndexOf(egg.rarity);
                            float qnt = UnityEngine.Random.Range(min[currentRarity], max[currentRarity]);
                            // Example: a RARE egg draws a share between 0.15 and 0.25; with
                            // maxCost 200 and a draw of 0.2 the player gets Ceil(40) = 40 coins.
                            int coins = (int)Mathf.Ceil(qnt * maxCost);

                            // The computed amount is written back into the reward so the returned
                            // list and the display carry it.
                            reward.quantity = coins;
                            Singleton<PlayerManager>.Instance.GiveCoins(coins, true, false);
                        }
                    }
                    break;
                case "GEMS":
                case "GEM":
                    Gem gem = new Gem(Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == reward.itemId));
                    // Example: a gem item worth 10 with quantity 3 grants 30.
                    gem.gemsAmount = gem.gemsAmount * reward.quantity;
                    Singleton<PlayerManager>.Instance.GiveGems(gem.gemsAmount, true, false);
                    break;
                case "TOY":
                    Toy toy = Singleton<ToyManager>.Instance.GetToy(reward.itemId);

                    // A new toy is granted and, when displaying, remembered for its popup; an
                    // owned toy yields only its duplicate reward if it names one, and otherwise
                    // nothing.
                    if (!Singleton<PlayerManager>.Instance.HasItem(toy.id))
                    {
                        if (displayReward)
                        {
                            showToyReward.Add(toy.id);
                        }
                        Singleton<PlayerManager>.Instance.GrantItem(toy.id);
                    }
                    // display repeated toy reward
                    else if (!string.IsNullOrEmpty(toy.rewardOnDuplicateId))
                    {
                        // The duplicate reward's tier depends on how many toys the player owns for
                        // the current machine.
                        TryToGiveOnDuplicateReward(toy.rewardOnDuplicateId, Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount(), displayReward);
                    }
                    break;
                case "HAT":
                    Hat hat = Singleton<HatManager>.Instance.GetHat(reward.itemId);
                    if (!Singleton<PlayerManager>.Instance.HasHat(hat.id))
                    {
                        if (displayReward)
                        {
                            showHatReward.Add(hat.id);
                        }
                        Singleton<PlayerManager>.Instance.GrantHat(hat.id);
                    }
                    else if (!string.IsNullOrEmpty(hat.rewardOnDuplicateId))
                    {
                        // Unlike the toy case, displayReward is not passed here, so the duplicate
                        // reward takes the default and is displayed.
                        TryToGiveOnDuplicateReward(hat.rewardOnDuplicateId, Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount());
                    }
                    break;
                case "INGAMECURRENCY":
                    Singleton<PlayerManager>.Instance.GiveInGameCurrency(reward.itemId, reward.quantity);
                    break;
                case "PUZZLE":
                    // The world number comes from the first '_'-separated part of rewardId that
                    // contains "WORLD": "A_WORLD3_B" gives 3 and the machine id "MACHINE_0003".
                    // With no such part the number stays -1 and the id becomes "MACHINE_-0001"; a
                    // part whose remainder isn't an integer makes int.Parse throw.
                    string[] rewardIdParts = reward.rewardId.Split('_');
                    int worldIndex = -1;
                    for (int i = 0; i < rewardIdParts.Length; i++)
                    {
                        if (rewardIdParts[i].Contains("WORLD"))
                        {
                            worldIndex = int.Parse(rewardIdParts[i].Replace("WORLD", string.Empty));
                            break;
                        }
                    }

                    string machineId = "MACHINE_" + worldIndex.ToString("0000");
                    // LastPuzzleMachine is set before granting and deleted again when the grant
                    // fails.
                    PlayerPrefs.SetString("LastPuzzleMachine", machineId);

                    if (!Singleton<PlayerManager>.Instance.GrantNewPuzzlePiece(machineId))
                    {
                        //if this machine's puzzle is complete
                        PlayerPrefs.DeleteKey("LastPuzzleMachine");
                        // The fallback grant without a machine id runs only when the puzzle's
                        // machine isn't the current one; if it is the current one, or the fallback
                        // also fails, the entry is marked for removal.
                        if (machineId == Singleton<PlayerManager>.Instance.GetCurrentMachine() || !Singleton<PlayerManager>.Instance.GrantNewPuzzlePiece())
                        {
                            removeIndex.Add(index);
                        }
                    }
                    break;
                default:
                    break;
            }
            // Incremented for every entry, whatever its type.
            index++;
        }

        if (displayReward)
        {
            //if tried to give puzzle piece
            for (int i = removeIndex.Count - 1; i >= 0; i--)
            {
                // Removing back to front keeps the remaining stored indices valid. This edits the
                // caller's list and happens only when displaying, so with displayReward false the
                // failed puzzle entries stay in the returned list.
                rewards.RemoveAt(removeIndex[i]);
            }
            DisplayRewards(rewards, showToyReward, showHatReward);
        }


        return rewards;
    }

    /// <summary>
    /// Turns each reward into a popup action. The first action runs immediately and later ones join
    /// the queue for ManageRewards; types without a case produce no action and don't count as
    /// first. Returns the same list unchanged.
    /// </summary>
    public List<Reward> DisplayRewards(List<Reward> rewards, List<string> ShowToyReward = null, List<string> ShowHatReward = null) {
        bool first = false;
        Action thisAction = null;

        foreach (Reward reward in rewards) {
            thisAction = null;
            switch (reward.type) {
                case "COIN":
                case "COINS":
                    thisAction = new Action(() =>
                    {
                        // A GotCoin flag of 1 is consumed here and shows the item's base amount
                        // with different Init flags.
                        if (PlayerPrefs.GetInt("GotCoin", 0) == 1) {
                            PlayerPrefs.SetInt("GotCoin", 0);
                            Coin coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == reward.itemId));
                            pugcc.Init(coin,false,true);
                        } else {
                            Coin coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == reward.itemId));
                            coin.coinsAmount = coin.coinsAmount * reward.quantity;
                            // The daily spin displays the amount saved by RewardPlayer, or 25 if
                            // none was saved.
                            if (PlayerPrefs.GetString("LastEggToOpen", "EGG_001") == "DailySpin")
                            {
                                coin.coinsAmount = PlayerPrefs.GetInt("SpinCoins", 25);
                            }
                            pugcc.Init(coin, true, true, false);
                        }
                    });
					break;
                case "GEM":
                case "GEMS":
                    thisAction = new Action(() =>
                    {
                        // The DAO gem item itself is scaled for the popup and divided back
                        // afterwards: 10 × 3 = 30 is shown, then 30 / 3 = 10 is restored. quantity
                        // must be nonzero.
                        Gem gem = Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == reward.itemId);
                        int newvalue = gem.gemsAmount * reward.quantity;
                        gem.gemsAmount = newvalue;
                        puggc.Init(gem);
                        gem.gemsAmount /= reward.quantity;
                        Singleton<PlayerManager>.Instance.GiveGems(newvalue, false, true);
                    });
                    break;
                case "TOY":
                    thisAction = new Action(() =>
                    {
                        Toy toy = Singleton<ToyManager>.Instance.GetToy(reward.itemId);

                        // Only toys recorded as newly granted show the collect popup; other toys
                        // do nothing here.
                        if (ShowToyReward != null && ShowToyReward.Contains(toy.id))
                        {
                            PopupManager.Instance.GetPopup("PopupCollectEgg").GetComponent<CollectEggController>().GrantEggReward(toy, null, false, false, false);
                        }
                        else
                        {
                        }
                    });
                    break;
                case "HAT":
                    thisAction = new Action(() =>
                    {
                        Hat hat = Singleton<HatManager>.Instance.GetHat(reward.itemId);
                        // New hats are granted through HatManager for display; other hats are
                        // reported to analytics as duplicates.
                        if (ShowHatReward != null && ShowHatReward.Contains(hat.id))
                        {
                            Singleton<HatManager>.Instance.GrantHat(hat, false);
                        }
                        else
                        {
                            Singleton<AnalyticsManager>.Instance.HatDuplicatedNoReward(hat.id);
                        }
                    });
                    break;
                case "INGAMECURRENCY":
                    thisAction = new Action(() =>
                    {
                        PopupManager.Instance.GetPopup("PopupGetInGameCurrency").GetComponent<PopupGetInGameCurrencyPopupController>().Init(reward.itemId, reward.quantity);
                    });
                    break;
                case "PUZZLE":
                    thisAction = new Action(() =>
                    {
                        PopupManager.Instance.GetPopup("PopupGetPuzzle").GetComponent<PopupGetPuzzleController>().Init(reward.quantity);
                    });
                    break;

            }
            // The first action of this call always runs now; a queue left over from earlier calls
            // doesn't delay it.
            if (thisAction != null) {
                if (first) {
                    queue.Add(thisAction);
                } else {
                    thisAction();
                    first = true;
                }
            }
        }
        return rewards;
    }

    private void ManageRewards() {
        // Runs the oldest action, then removes it; nothing happens when the queue is empty.
        if(queue.Count > 0) {
            queue[0]();
            queue.RemoveAt(0);
        }
    }

    /// <summary>
    /// Use on egg duplicated reward system to check if can reward a toy on duplicated. 
    /// </summary>
    /// <param name="rewardOnDuplicateId">Reward on duplicate </param>
    /// <param name="toyCount">Current toy count for given owned toy</param>
    /// <param name="displayReward">Does animation display</param>
    /// <returns></returns>
    public EggRewardOnDuplicate TryToGiveOnDuplicateReward(string rewardOnDuplicateId, int toyCount, bool displayReward = true)
    {
        // If a tier matches the count, one reward is drawn from its rewardOnDuplicate key;
        // otherwise rewardOnDuplicateId itself is used as the reward key. The returned value may
        // be null.
        EggRewardOnDuplicate eggReward = Egg.GetEggRewardOnDuplicate(rewardOnDuplicateId, toyCount);
        if (eggReward != null)
        {
            RewardPlayerRandomAmountOfRewards(eggReward.rewardOnDuplicate, 1, displayReward);
        }
        else
        {
            RewardPlayerRandomAmountOfRewards(rewardOnDuplicateId, 1, displayReward);
        }
        return eggReward;
    }

}
