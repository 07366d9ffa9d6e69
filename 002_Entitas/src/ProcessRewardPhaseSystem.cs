/*
 * Grants rewards for every grabbed item when an entity enters the reward phase, then returns that
 * entity to the moving phase and saves the player. Eggs go to a free hatching slot or are released
 * with a message when none is free. Coins open a coin popup with a randomized price. Gems open a
 * gem popup and add gems. Each rewarded item is destroyed.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ProcessRewardPhaseSystem :ReactiveSystem
{
    private Contexts _contexts;
    private Group _grabbed;

    public ProcessRewardPhaseSystem (Contexts contexts) : base(contexts.game)
    {
        _contexts = contexts;
        // Only entities that are both grabbed and still items count; items moved to disposal
        // during a reset are excluded.
        _grabbed = contexts.game.GetGroup(Matcher.AllOf(GameMatcher.Grabbed, GameMatcher.Item));
    }

    protected override void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            foreach (var item in _grabbed.GetEntities())
            {
                // The type checks are independent ifs, so an entity with several type flags is
                // rewarded for each.
                if (item.isEgg)
                {
                    // The grab task is counted before the slot check, so it also counts eggs that
                    // end up released.
                    Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("GRAB_EGG", 1);
                    string tempSlot = Singleton<PlayerManager>.Instance.GetFreeSlot();
                    // An empty or null slot id means every slot is taken.
                    if (string.IsNullOrEmpty(tempSlot))
                    {
                        item.IsGrabbed(false);
                        _contexts.game.CreateEntity().AddPrefabName("UI/FloatingMessage").IsCanvasElement(true).AddText(Singleton<LocalizationManager>.Instance.GetLocalizationText("clawbert_speak_no_more_slots_available")).AddTargetEntityId(_contexts.game.playerEntity.entityId.value);
                    
                        Singleton<AudioManager>.Instance.PlaySfx("EggFalling");
                        // The early continue skips the destroy below, so the egg stays in the
                        // machine, ungrabbed.
                        continue;
                    }
                    Egg tempEgg = Singleton<EggManager>.Instance.GetOneById(item.dataId.value);
                    // The egg is handed to the hatching logic with DateTime.MinValue as its time
                    // argument.
                    Singleton<EggManager>.Instance.EggToHatch(tempEgg, DateTime.MinValue);
                }
            
                if (item.isCoin)
                {
                    PlayerPrefs.SetInt("GotCoin", 1);
                    Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("GRAB_COINS", 1);
                    // The base price depends on how many toys the player has collected in the
                    // current machine.
                    float sellPrice = EggTime.GetCoinCost(Singleton<PlayerManager>.Instance.GetcollectedToys(Singleton<PlayerManager>.Instance.GetCurrentMachine()).Count,
                        "COMMON", 0.99f, Singleton<PlayerManager>.Instance.GetCurrentMachine());
                    // Example: a sellPrice of 100 with a random factor of 0.3 gives 30; a
                    // sellPrice of 10 with 0.25 gives 2.5, truncated to 2.
                    int payPrice = (int)(sellPrice * UnityEngine.Random.Range(0.2f, 0.4f));
                    // The first coin definition in the data is used as the template, with payPrice
                    // as its value.
                    Coin tempCoin = new Coin(Singleton<DAO>.Instance.data.Items.Coin[0], payPrice);
                    Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>()
                        .Init(tempCoin);
                    Debug.Log("Egg Cost: " + sellPrice + " Earn between; 0.2 , 0.4 You should pay: " + payPrice);
                }
            
                if (item.isGem)
                {
                    Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("GRAB_GEMS", 1);

                    Gem tempGem = Singleton<GemManagar>.Instance.GetOneById(item.dataId.value);
                    Singleton<PopupManager>.Instance.GetPopup("PopupGetGem").GetComponent<PopupGetGemController>()
                        .Init(tempGem);
                    // Gems are added right away; the popup only shows them.
                    Singleton<PlayerManager>.Instance.GiveGems(tempGem.gemsAmount);
                }

                // Every rewarded item is removed from the machine.
                item.IsDestroy(true);
            }

            // Turning on the moving phase here triggers the moving-phase listeners.
            entity.IsRewardPhase(false);
            entity.IsMovingPhase(true);
            // Saves once per rewarded entity, after all of its items are processed.
            Singleton<PlayerManager>.Instance.SavePlayer();
        }
    }

    protected override bool Filter(Entity entity)
    {
        return entity.isRewardPhase;
    }

    protected override Collector GetTrigger(Context context)
    {
        return context.CreateCollector(GameMatcher.RewardPhase, GroupEvent.Added);
    }
}
