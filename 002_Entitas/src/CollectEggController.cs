/*
 * Opens a hatched egg and decides what the player gets: a toy shown in a reveal popup, a puzzle
 * piece, or the egg's duplicate reward. CollectEgg falls back to fixed tutorial toys when the
 * tutorial step is not CollectEggs or the egg or its content is missing. Otherwise it applies the
 * guaranteed-toy and double-reward boosts before rolling. GrantEggReward acts at once or, with
 * queue set, appends the work to actions. ExecuteQueue runs one queued action each time the popup
 * hides, so several rewards appear one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Entitas.Unity;

public class CollectEggController : PopupBaseController
{
    [SerializeField] PopupAnimationsBehaviour modal;

    [SerializeField] ShowToyModalController modalContainer;

    [SerializeField] GameObject screenShotButton;

    [SerializeField] GameObject Overlay;

    GameObject popupRateUs = null;

    PopupFunController rupc;

    [SerializeField] RarityGroupController rgc;
    [SerializeField] ToyImageController toyImageController;

    /// <summary>
    /// Exclusive upper bound of the reward roll, read from config in Start; it is 0 until then.
    /// </summary>
    int maxRandomNumber = 0;

    /// <summary>
    /// Pending reward steps, kept in order; ExecuteQueue runs and removes only the first one per
    /// call.
    /// </summary>
    public List<Action> actions = new List<Action>();

    System.Random rnd = new System.Random();

    /// <summary>
    /// Waits a frame at a time until initialization is done, because the popup lookup, config and
    /// toy caches below depend on it.
    /// </summary>
    IEnumerator Start()
    {
        while(!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }

        rupc = Singleton<PopupManager>.Instance.GetPopup("PopupFun").GetComponent<PopupFunController>();

        maxRandomNumber = int.Parse(Config.GetConfig("max_random_number_to_get_toys").value);
        
        Singleton<ToyManager>.Instance.RefreshCaches(Singleton<PlayerManager>.Instance.GetCurrentMachine());

        // Each show or hide of the popup calls ExecuteQueue, which is how queued reveals follow
        // each other.
        OnPopupToggling += ExecuteQueue;
    }

    private void OnDestroy()
    {
        OnPopupToggling -= ExecuteQueue;
    }

    /// <summary>
    /// Grants the first configured tutorial toy if it is not collected, else the second if it is
    /// not, else nothing; the slot is cleaned up in every case.
    /// </summary>
    private void GiveTutorialToys(bool forced, SlotButtonController slbc, int slotIndex)
    {
        string tutorialToy1 = Config.GetConfig("tutorial_toy_1").value;
        string tutorialToy2 = Config.GetConfig("tutorial_toy_2").value;

        if (Singleton<PlayerManager>.Instance.GetcollectedToys().IndexOf(tutorialToy1) == -1)
        {
            GrantEggReward(Singleton<ToyManager>.Instance.GetToy(tutorialToy1));
        }
        else if (Singleton<PlayerManager>.Instance.GetcollectedToys().IndexOf(tutorialToy2) == -1)
        {
            GrantEggReward(Singleton<ToyManager>.Instance.GetToy(tutorialToy2));
        }

        Cleanup(forced, slbc, slotIndex);
    }

    public void CollectEgg(string eggId, SlotButtonController slbc, int slotIndex, bool forced = false)
    {
        screenShotButton.SetActive(false);
        Overlay.SetActive(false);
        Singleton<PlayerManager>.Instance.IncrementEggsOpened();
        Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("OPEN_EGGS", 1);

        // Any tutorial step other than CollectEggs takes the tutorial-toy path and ignores the
        // egg's own content.
        if (Singleton<PlayerManager>.Instance.GetTutorialStep() != (int)TutorialStepEnum.CollectEggs)
        {
            GiveTutorialToys(forced, slbc, slotIndex);
            return;
        }

        Egg egg = Singleton<EggManager>.Instance.GetOneById(eggId);

        PlayerPrefs.SetString("LastEggToOpen", eggId);

        // Picks the content row for the egg's contentId whose amountOfToys equals the number of
        // toys the player owns in the egg's machine. For example, owning 3 selects the row with
        // amountOfToys 3.
        EggContent eggContent = egg == null ? null : Singleton<DAO>.Instance.data.Items.EggContent.Where(x =>
            x.eggContentId == egg.contentId).FirstOrDefault(x =>
            x.amountOfToys == Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount(Singleton<EggManager>.Instance.GetMachine(egg).id));

        if (egg == null)
        {
            Singleton<AnalyticsManager>.Instance.ErrorOnEggNotFound(eggId);
            GiveTutorialToys(forced, slbc, slotIndex);
            return;
        }

        if (eggContent == null)
        {
            Singleton<AnalyticsManager>.Instance.ErrorOnEggContontent(eggId, egg.contentId);
            GiveTutorialToys(forced, slbc, slotIndex);
            return;
        }

        bool isGuaranteedToyPowerUp = Singleton<PlayerManager>.Instance.IsboostApplied(slbc, "GUARANTEEDTOY");

        bool isDoubleRewardPowerUp = Singleton<PlayerManager>.Instance.IsboostApplied(slbc, "DOUBLEREWARD");
        Boost doubleReward = Singleton<DAO>.Instance.data.Minigame.Boost.FirstOrDefault(x => x.id == "DOUBLEREWARD");

        if (isGuaranteedToyPowerUp)
        {
            if (isDoubleRewardPowerUp)
            {
                List<string> grantedToyIds = new List<string>();
                // Draws not-owned toys until amount_of_rewards have been granted, passing the ids
                // picked so far to GetNotOwnedToyId. Each reveal is queued.
                while (grantedToyIds.Count < doubleReward.amount_of_rewards)
                {
                    var notOwnedToyId = Singleton<ToyManager>.Instance.GetNotOwnedToyId(Singleton<EggManager>.Instance.GetMachine(egg).id, grantedToyIds);
                    GrantEggReward(Singleton<ToyManager>.Instance.GetToy(notOwnedToyId), null, true, true);
                    grantedToyIds.Add(notOwnedToyId);
                }
            }
            else
            {
                GrantEggReward(
                    Singleton<ToyManager>.Instance.GetToy(Singleton<ToyManager>.Instance.GetNotOwnedToyId(
                        Singleton<EggManager>.Instance.GetMachine(egg).id)));
            }
        }
        else
        {
            // A puzzle piece is due only while none is unlocked and the collected-toy count has
            // reached the configured threshold. A config value that does not parse leaves it
            // false.
            var grantPuzzlePiece = false;
            bool isAnyPuzzlePieceUnlocked = Singleton<PlayerManager>.Instance.IsAnyPuzzlePieceUnlocked();
            if (isAnyPuzzlePieceUnlocked == false)
            {
                string toysAmountFor1stPuzzlePieceStr = Config.GetConfig("toys_amount_for_1st_puzzle_piece").value;
                int toysAmountFor1stPuzzlePiece;
                if (int.TryParse(toysAmountFor1stPuzzlePieceStr, out toysAmountFor1stPuzzlePiece))
                {
                    int amountOfToys = Singleton<PlayerManager>.Instance.
                        GetcollectedToys().Count;
                    if (amountOfToys >= toysAmountFor1stPuzzlePiece)
                    {
                        grantPuzzlePiece = true;
                    }
                }
            }

            if (isDoubleRewardPowerUp)
            {
                for (int index = 0; index < doubleReward.amount_of_rewards; index++)
                {
                    // The last of the double rewards becomes the puzzle piece; for example,
                    // amount_of_rewards 2 gives one random reward and then the piece.
                    if (grantPuzzlePiece && index == doubleReward.amount_of_rewards - 1)
                    {
                        GrantEggReward(null, null, true, true, true);
                        grantPuzzlePiece = false;
                    }
                    else
                    {
                        GrantRandomReward(eggContent, egg, true);
                    }
                }
            }
            else
            {
                if (grantPuzzlePiece)
                {
                    GrantEggReward(null, null, true, false, true);
                }
                else
                {
                    GrantRandomReward(eggContent, egg);
                }
            }
        }

        Cleanup(forced, slbc, slotIndex);
    }

    void Cleanup(bool forced, SlotButtonController slbc, int slotIndex)
    {
        // Finishing the second tutorial egg completes the tutorial and hides the slot arrow.
        if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)TutorialStepEnum.OpenSecondEgg)
        {
            GameObject.Find("/CanvasBottomUI/SlotsContainer").GetComponent<SlotsController>()
                .ShowHideTutorialArrow(false);

            Singleton<AnalyticsManager>.Instance.TutorialSteps("TUTORIAL_DONE");

            Singleton<PlayerManager>.Instance.AdvanceTutorialStep();
            Singleton<PlayerManager>.Instance.TutorialDone();

            Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.
                GetLocalizationText("tutorial_clawbert_catch_em_all"), 10.0f);
        }

        // A non-forced opening runs the first queued action right away; a forced one waits for the
        // next popup hide.
        if (!forced)
        {
            ExecuteQueue(false, this.gameObject);
        }

        Singleton<EggManager>.Instance.TriggerCheckOfNextFreeSlot();
        Singleton<PlayerManager>.Instance.FreeSlot(slotIndex);
        slbc.Clean();
        Singleton<PlayerManager>.Instance.SavePlayer();
    }

    /// <summary>
    /// Rolls 0 to maxRandomNumber-1. A roll at or below the content probability gives a not-owned
    /// toy when one exists; for example, probability 30 and roll 12 gives a toy. Otherwise a player
    /// at the egg pain point still gets the toy and the pain point resets. Everyone else gets the
    /// egg's duplicate reward.
    /// </summary>
    private void GrantRandomReward(EggContent eggContent, Egg egg, bool queue = false)
    {
        int randomNumber = rnd.Next(0, maxRandomNumber);
        string notOwnedToyId = Singleton<ToyManager>.Instance.GetNotOwnedToyId(Singleton<EggManager>.Instance.GetMachine(egg).id);
        if (randomNumber <= eggContent.probability && !string.IsNullOrEmpty(notOwnedToyId))
        {
            Toy toy = Singleton<ToyManager>.Instance.GetToy(notOwnedToyId);
            GrantEggReward(toy, egg, true, queue);
        }
        else if (Singleton<PlayerManager>.Instance.IsPlayerInPainPointForEggs())
        {
            Toy toy = Singleton<ToyManager>.Instance.GetToy(notOwnedToyId);
            GrantEggReward(toy, egg, true, queue);
            Singleton<PlayerManager>.Instance.ResetPlayerPainPoint();
        }
        else
        {
            GrantEggReward(null, egg, true, queue);
        }
    }

    /// <summary>
    /// Acts only when the popup has just hidden, running one action per call, so queued reveals
    /// show one at a time.
    /// </summary>
    void ExecuteQueue(bool showing, GameObject go)
    {
        if (!showing && actions.Count > 0)
        {
            actions[0]();
            actions.RemoveAt(0);
        }
    }

    /// <summary>
    /// A toy takes priority: it is revealed and granted. With only an egg, the duplicate reward for
    /// the owned-toy count of that egg's machine is given. With neither, a puzzle piece is granted
    /// if requested, or an error is logged. queue defers the visible part into actions.
    /// </summary>
    public void GrantEggReward(Toy toy = null, Egg egg = null, bool grantToy = true, bool queue = false, bool grantPuzzlePiece = false)
    {
        bool grant = false;

        if (toy != null)
        {
            grant = true;
        }
        else if (egg != null)
        {
            if (!queue)
            {
                Singleton<RewardManager>.Instance.TryToGiveOnDuplicateReward(
                egg.eggRewardOnDuplicateId, Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount(
                Singleton<EggManager>.Instance.GetMachine(egg).id));
            }
            else
            {
                actions.Add(() =>
                {
                    Singleton<RewardManager>.Instance.TryToGiveOnDuplicateReward(
                    egg.eggRewardOnDuplicateId, Singleton<ToyManager>.Instance.GetOwnedToysByMachineCount(
                    Singleton<EggManager>.Instance.GetMachine(egg).id));
                });
            }
        }
        else
        {
            if (grantPuzzlePiece)
            {
                if (!queue)
                {
                    Singleton<RewardManager>.Instance.RewardPuzzlePieceToPlayer();
                }
                else
                {
                    actions.Add(() =>
                    {
                        Singleton<RewardManager>.Instance.RewardPuzzlePieceToPlayer();
                    });
                }
                
                return;
            }
            else
            {
                Debug.LogError("What the hell! no toy and no egg???!");
                return;
            }
        }

        if (grant)
        {
            Singleton<AudioManager>.Instance.PlaySfx("EggHatching"); 

            // Toys granted without an egg are reported to analytics with an empty egg id.
            string eggId = egg != null ? egg.id : string.Empty;
            Singleton<AnalyticsManager>.Instance.ToyUnlockled(eggId, toy.id);
            Singleton<PlayerManager>.Instance.ResetPlayerPainPoint();

            bool screenshot = true;
            if (queue)
            {
                // The queued reveal shows the popup through ToggleVisibility alone, without
                // calling modal.Show.
                actions.Add(() =>
                {
                    ToggleVisibility();
                    this.rgc.SetStars(toy.rarity);
                    // The screenshot button stays hidden on Amazon builds.
                    if(Jalvinix.Common.Utils.IsAmazon())
                    {
                        screenshot = false;
                    }
                    screenShotButton.SetActive(screenshot);
                    modalContainer.FillModal(toy.name, toy.description);
                    toyImageController.Init(toy);
                });
            }
            else
            {
                ToggleVisibility();
                this.rgc.SetStars(toy.rarity);
                toyImageController.Init(toy);
                modalContainer.FillModal(toy.name, toy.description);

                modal.Show();

                if (Jalvinix.Common.Utils.IsAmazon())
                {
                    screenshot = false;
                }
                screenShotButton.SetActive(screenshot);
            }

            // The item is granted at once, even when its reveal is queued.
            if (grantToy)
            {
                Singleton<PlayerManager>.Instance.GrantItem(toy.id, grantToy);
                Singleton<PlayerManager>.Instance.IncreaseDailyTaskWithType("UNLOCK_TOYS", 1);
            }
        }
    }

    public override void HidePopup()
    {
        ToggleVisibility();
    }

    /// <summary>
    /// Once hidden, it may open the rate-us popup, advance tutorial steps and offer the starter
    /// pack.
    /// </summary>
    public override void ToggleVisibility()
    {
        base.ToggleVisibility();

        if (!IsVisible())
        {
            if (Singleton<PlayerManager>.Instance.ShowRateUs())
            {
                this.rupc.ToggleVisibility();
            }

            // Closing the first tutorial egg's reveal spawns the second tutorial egg in the
            // Entitas game context.
            if (Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)TutorialStepEnum.OpenFirstEgg)
            {
                Singleton<PlayerManager>.Instance.AdvanceTutorialStep();

                Egg egg = Singleton<DAO>.Instance.data.Items.Egg.FirstOrDefault(x => x.id == "EGG_TUTORIAL_2");

                ItemsHelper.CreateEgg(egg, Entitas.Contexts.sharedInstance.game);

                Util.ClawbertSpeak(Singleton<LocalizationManager>.Instance.
                    GetLocalizationText("tutorial_clawbert_look_another_egg"), 6.0f);
            }

            if(Singleton<PlayerManager>.Instance.GetTutorialStep() == (int)TutorialStepEnum.CatchFirstEgg)
            {
                Singleton<PlayerManager>.Instance.AdvanceTutorialStep();
            }

            Singleton<PlayerManager>.Instance.ShowStarterPack();
        }
    }

    /// <summary>
    /// Uses the last egg entry in the current machine's content to find the machine, then grants
    /// and shows one toy from it that the player does not own.
    /// </summary>
    public void Debug_GrantToy()
    {
        ContentData contentData = ContentData.GetContentForActualMachine().Where(x => x.entityType == "EGG").LastOrDefault();

        if (contentData == null)
        {
            return;
        }

        Egg egg = Singleton<EggManager>.Instance.GetOneById(contentData.entityId);

        GrantEggReward(Singleton<ToyManager>.Instance.GetToy(
            Singleton<ToyManager>.Instance.GetNotOwnedToyId(
                Singleton<EggManager>.Instance.GetMachine(egg).id)), null, true);
    }
}
