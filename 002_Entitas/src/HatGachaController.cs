/*
 * Runs a hat gacha that can be paid in gems or tickets. Start waits for initialization, reads the
 * reward key and both prices from config, and fills the price labels. A spin plays the door and
 * glow animations in a coroutine, and once both stop it runs a callback that grants a unique
 * reward. isSpinning and spinFinish are shared by both spin methods and OnEnable, so a spin cut
 * off by disabling the object is replayed and finished when the object is enabled again.
 */
using System.Collections;
using System.Linq;
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class HatGachaController : MonoBehaviour {
    #region Serialized Unity Inspector Fields

    [SerializeField] private Button GemButton;
    [SerializeField] private Button TicketButton;
    [SerializeField] private GameObject GotEmAllGO;
    [SerializeField] private Text priceInGems;
    [SerializeField] private Text priceInTickets;
    [SerializeField] private Text youHaveTickets;

    [SerializeField] private NotEnoughCoinsTextTinting notEnoughCurrencyTinter;

    [SerializeField] private Animator gachaDoorAnimator;
    [SerializeField] private Animator glowAnimator;
    [SerializeField] private Animator ticketSpentAnimator;

    #endregion

    #region Private Fields

    /// <summary>
    /// Key handed to RewardManager both to grant a reward and to count the rewards still left.
    /// </summary>
    private string reward;
    private int gemPrice;
    private int ticketPrice;
    /// <summary>
    /// Set only at the end of Start, so any earlier Init call, such as the one from OnEnable (which
    /// Unity runs before Start), skips CheckRewards.
    /// </summary>
    private bool init;
    [HideInInspector] public bool isSpinning;
    /// <summary>
    /// Finish callback of the spin in progress, kept so OnEnable can replay the animation and still
    /// pay out.
    /// </summary>
    private System.Action spinFinish;

    #endregion

    #region Start/Init

    /// <summary>
    /// Polls once per frame until initialization is ready, because config is read only after that;
    /// int.Parse throws if a price is not an integer.
    /// </summary>
    private IEnumerator Start() {
        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }

        reward = Config.GetConfig("hat_gacha_spin_reward_name").value;
        gemPrice = int.Parse(Config.GetConfig("hat_gacha_spin_amount_gems").value);
        ticketPrice = int.Parse(Config.GetConfig("hat_gacha_spin_amount_tickets").value);
        priceInGems.text = gemPrice.ToString();
        priceInTickets.text = ticketPrice.ToString();

        // Init NotEnoughCurrencyTinter 
        notEnoughCurrencyTinter.requiredCoins = gemPrice;
        notEnoughCurrencyTinter.currencyToCheck = Currencies.GEM;

        Singleton<PlayerManager>.Instance.OnChangeInGameCurrency += InGameCurrencyChange;

        init = true;
        Init();
    }

    private void OnEnable() {
        Init();
        // Hiding the gacha stops a spin's animation; shown again, it plays again and then pays out.
        if (isSpinning) StartCoroutine(PlaySpinAnimation(spinFinish));
    }

    public void Init() {
        if (init) CheckRewards();
    }

    #endregion

    #region Gameplay/Buy Logic

    public void SpinForAHatWithGems() {
        if (isSpinning) return;

        // Only the balance is checked here. The gems are charged in the callback after the
        // animation, and if SpendGems fails then, no reward is given but the button and flag are
        // still reset.
        if (Singleton<PlayerManager>.Instance.GetPremiumCurrency() < gemPrice) {
            Util.OpenStore();
            return;
        }

        isSpinning = true;

        GemButton.interactable = false;

        // The callback is stored in spinFinish and passed in one expression, so a replay from
        // OnEnable runs this same callback.
        StartCoroutine(PlaySpinAnimation(spinFinish = () => {
            if (Singleton<PlayerManager>.Instance.SpendGems(gemPrice)) {
                Singleton<AnalyticsManager>.Instance.HatGachaPurchased(gemPrice);

                Singleton<RewardManager>.Instance.RewardPlayerUniqueReward(reward);
                CheckRewards();
            }

            GemButton.interactable = true;
            isSpinning = false;
        }));
    }

    /// <summary>
    /// Both animators are enabled only for the spin and are rewound and disabled afterwards; the
    /// callback runs one frame after both have stopped.
    /// </summary>
    private IEnumerator PlaySpinAnimation(System.Action onFinish) {
        gachaDoorAnimator.enabled = true;
        glowAnimator.enabled = true;

        gachaDoorAnimator.Play("openingdoor");
        glowAnimator.Play("dooropen");

        if (Singleton<AudioManager>.Instance != null) {
            Singleton<AudioManager>.Instance.PlaySfx("HatGachaFanfare");
        }

        // One frame passes before polling so that the Play calls have taken effect.
        yield return null;

        while (gachaDoorAnimator.IsAnimatorPlaying() || glowAnimator.IsAnimatorPlaying()) {
            yield return null;
        }

        gachaDoorAnimator.RewindAndStop();
        glowAnimator.RewindAndStop();
        gachaDoorAnimator.enabled = false;
        glowAnimator.enabled = false;

        yield return null;

        if (onFinish != null) {
            onFinish();
        }
    }

    private IEnumerator PlaySpendTicketsAnimation(System.Action onFinish) {
        // Raises a tickets currency-change event before the shared spin animation plays.
        Singleton<PlayerManager>.Instance.TriggerOnChangeInGameCurrency("tickets");
        yield return PlaySpinAnimation(onFinish);
    }

    public void SpinForAHatWithTickets() {
        // Tickets are charged up front, unlike gems; if the spend fails, nothing else happens.
        if (Singleton<PlayerManager>.Instance.SpendInGameCurrency("tickets", ticketPrice)) {
            isSpinning = true;
            TicketButton.interactable = false;

            StartCoroutine(PlaySpendTicketsAnimation(spinFinish = () => {
                Singleton<RewardManager>.Instance.RewardPlayerUniqueReward(reward);
                CheckRewards();
                isSpinning = false;
                TicketButton.interactable = true;
            }));
        }
    }

    private void CheckRewards() {
        // If has got all the hats, hide the gacha options and display the got all text
        if (Singleton<RewardManager>.Instance.GetUniqueRewardsByKey(reward).Count <= 0) {
            GemButton.interactable = false;
            TicketButton.interactable = false;
            GemButton.gameObject.SetActive(false);
            TicketButton.gameObject.SetActive(false);
            GotEmAllGO.SetActive(true);
        }

        // Refreshes the hat selector's page indicators on every call, whether or not anything was
        // hidden.
        Singleton<PopupManager>.Instance.GetPopup("PopupHatSelector").GetComponent<PopupHatSelectorController>()
                               .ShowPageIndicators();
    }

    #endregion

    private void InGameCurrencyChange(string currency, int oldAmount, int newAmount) {
        if (currency == "tickets") {
        }
    }
}
