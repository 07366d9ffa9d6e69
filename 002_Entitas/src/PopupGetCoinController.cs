/*
 * Shows coins won. Init copies the coin and reads the coins_multiplier config value. It shows the
 * coin's asset, cached per asset path, and can grant the coins at once. The Boost button offers an
 * ad. On success the same popup shows again with the bonus amount only. lastCoinsAdAt is static
 * and shared with the daily spin to space out ad offers.
 */
using Jalvinix.Common;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PopupGetCoinController : PopupBaseController
{
    #region Serialized fields
    [SerializeField] private PopupAnimationsBehaviour coinsPopup;
    [SerializeField] private GameObject coinImage;
    [SerializeField] private Text _text;
    [SerializeField] private Text multiplierText;
    [SerializeField] private GameObject Boost;
    #endregion
    #region Privates
    private Coin _coin = null;
    private int _coinsMultiplier = 1;
    private CurrenciesController _currenciesController;
    private Dictionary<string, GameObject> coinGO = new Dictionary<string, GameObject>();
    private bool canUseBoost = true;

    /// <summary>
    /// Starts at -60, so at Time.time 0 the gap is exactly 60, not over it. The under-60-seconds
    /// clause in ShowPopup covers the early game.
    /// </summary>
    public static float lastCoinsAdAt = -60f;
    #endregion


    /// <summary>
    /// Extra coins from the multiplier. For example, 50 coins at ×3 gives 150 - 50 = 100. The value
    /// is 0 once _coin is null.
    /// </summary>
    private int bonusCoinsAmount => _coin == null ? 0 : (_coin.coinsAmount * _coinsMultiplier) - _coin.coinsAmount;

    /// <summary>
    /// This method allows to initialize the popup
    /// </summary>
    /// <param name="coin">the coin to show in the popup</param>
    /// <param name="giveCoinsImmediately">flag to indicate if the coins will be given to the player immediately to show coins flying and balance increasing</param>
    public void Init(Coin coin, bool showBoost = true, bool giveCoinsImmediately = true, bool grantCoins = true, bool animateCoins = true)
    {
        // Copied so the caller's coin object is not altered.
        _coin = new Coin(coin);

        // The config must hold a coins_multiplier entry with an integer value. Otherwise the
        // lookup or the parse throws.
        _coinsMultiplier = int.Parse(Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "coins_multiplier").value);
        multiplierText.text = string.Format(Singleton<LocalizationManager>.Instance.GetLocalizationText("popup_get_coin_watch_ad_button_amount_formated"), (bonusCoinsAmount).ToString());

        // Each asset is instantiated once per path. All children are hidden and only this coin's
        // object is reactivated.
        Utils.HideAllChildren(coinImage.transform);
        if (!coinGO.ContainsKey(coin.assetPath))
        {
            coinGO.Add(coin.assetPath, Instantiate(Resources.Load(coin.assetPath) as GameObject, coinImage.transform, false));
        }
        coinGO[coin.assetPath].SetActive(true);
        _text.text = _coin.coinsAmount.ToString();
        ShowPopup();
        canUseBoost = showBoost;

        if (giveCoinsImmediately)
        {
            CurrenciesController.SetStartPositionToFly(coinImage.transform);
            Singleton<PlayerManager>.Instance.GiveCoins(_coin.coinsAmount, grantCoins, animateCoins, true);
        }
    }

    public override void HidePopup()
    {
        base.HidePopup();
        if (!Singleton<PlayerManager>.Instance.IsTutorialDone())
        {
            Entitas.Contexts.sharedInstance.game.CreateEntity().IsResetContent(true);

            GameObject.Find("/CanvasBottomUI/SlotsContainer").GetComponent<SlotsController>().ShowHideTutorialArrow(true);
            Util.ClawbertSpeak(LocalizationManager.Instance.GetLocalizationText("tutorial_clawbert_pay_speedup"));
        }
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        Debug.Log("HEY");
        // Boost shows only when the tutorial is done, the internet is up, more than 60 seconds
        // have passed since lastCoinsAdAt (or the game is under 60 seconds old), and GotCoin is 1.
        // The flag is then cleared, so the next show needs it set again.
        Boost.SetActive(Singleton<PlayerManager>.Instance.IsTutorialDone() && Utils.CheckForInternetConnection() && (Time.time - lastCoinsAdAt > 60 || Time.time < 60) && PlayerPrefs.GetInt("GotCoin", 0) == 1);
        PlayerPrefs.SetInt("GotCoin", 0);
    }

    public void ViewAddForExtraCoins()
    {
        Boost.SetActive(false);
        // The cooldown starts when the ad is requested, whatever the ad's result.
        lastCoinsAdAt = Time.time;

        System.Action<bool> cb = delegate (bool success)
        {
            if (success)
            {
                // The bonus is read before _coin is cleared, because bonusCoinsAmount returns 0
                // once _coin is null.
                int amount = bonusCoinsAmount;
                _coin = null;
                Coin m_coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_01"));
                m_coin.coinsAmount = amount;
                PopupGetCoinController popup = Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>();

                popup.Init(m_coin, false, true, true, true);
            }

            else
            {
                _coin = null;
            }
        };

        // Uses a WatchAdBehaviour on this object when one exists, otherwise AdManager.
        WatchAdBehaviour watchAd = gameObject.GetComponent<WatchAdBehaviour>();
        if (null != watchAd)
        {
            watchAd.WatchAd(cb);
        }
        else
        {
            Singleton<AdManager>.Instance.RewardWithAd(cb);
        }
    }

    private IEnumerator Start()
    {
        yield return null;

        // After one frame, sets the amount of the COIN_REWARD_01 and GEM_01 config entries to 1.
        Coin coin = Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_REWARD_01");
        coin.coinsAmount = 1;

        Gem gem = Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == "GEM_01");
        gem.gemsAmount = 1;
    }
}
