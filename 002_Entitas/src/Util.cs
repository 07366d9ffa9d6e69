/*
 * Static helpers for the game: time and number formatting for display, small string and UI tweaks,
 * chance rolls, animator checks, and opening popups found by name through PopupManager. The
 * Facebook and store URLs are read from the DAO config list on first use and cached in static
 * fields. Each popup helper looks up a named popup, gets its controller and does nothing if either
 * is missing.
 */
using Facebook.Unity;
using Newtonsoft.Json;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Jalvinix.Common;

public static class Util
{
    private static string facebookUrl;
    /// <summary>
    /// A single generator is shared by every IsChanceSuccess call.
    /// </summary>
    private static System.Random rand = new System.Random();
    public static string FormatTime(int secondsLeft)
    {
        // The TimeSpan splits a raw second count into fields; e.g. 90061 seconds becomes 1 day, 1
        // hour, 1 minute and 1 second.
        var time = new TimeSpan(0, 0, secondsLeft);
        return FormatTime(time.Days, time.Hours, time.Minutes, time.Seconds);
    }

    public static string FormatTime(TimeSpan timeSpan)
    {
        return FormatTime(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }
     
     public static string FormatTime(int days, int hours, int minutes, int seconds)
    {

        // The separator follows the parity of seconds, so a display refreshed each second
        // alternates between a colon and a space in the day and hour formats.
        string separator =  seconds % 2 == 0 ? ":" : " ";

        // Over one day shows days and hours, e.g. 2 days 5 hours gives 2d:5h or 2d 5h; exactly one
        // day is folded into hours, e.g. 1 day 3 hours 7 minutes gives 27h:07m.
        if (days > 1)
        {
            return string.Format("{0}d{2}{1}h", days, hours, separator);
        }
        if(days == 1)
        {
            return string.Format("{0}h{2}{1:00}m", 24 * days + hours, minutes, separator);
        }

        if (hours > 1)
        {
            return string.Format("{0}h{2}{1:00}m", hours, minutes, separator);
        }
        if (hours == 1)
        {
            return string.Format("{0}h{2}{1:00}m", hours, minutes, separator);
        }
        
        // Under an hour both remaining branches give the same mm:ss form with a fixed colon, e.g.
        // 4 minutes 9 seconds gives 04:09.
        if (minutes >= 1)
        {
            return string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public static string UppercaseFirst(string s)
    {
        if (string.IsNullOrEmpty(s))
            return string.Empty;
        // The rest of the string is lowercased, so MIXED becomes Mixed; a one-character string
        // comes back uppercased.
        return char.ToUpper(s[0]) + s.Substring(1).ToLower();
    }

    public static void SetAlpha(Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }

    /// <summary>
    /// Shows fewer decimals as values grow: 1234 gives 1.2K, 12340 gives 12.34K, 123456 gives
    /// 123.5K, 1234567 gives 1.23M and 123456789 gives 123.5M; anything below 1000, negatives
    /// included, is printed with thousands grouping.
    /// </summary>
    public static string FormatNumber(long num) 
    {
        if(num >= 100000000)
            return (num / 1000000D).ToString("0.#M");
        if (num >= 1000000)
            return (num / 1000000D).ToString("0.##M");
        if (num >= 100000)
            return (num / 1000D).ToString("0.#K");
        if (num >= 10000)
            return (num / 1000D).ToString("0.##K");
        if (num >= 1000)
            return (num / 1000D).ToString("0.#K");
        return num.ToString("#,0");
    }

    public static Currencies CurrencyWithId(this string currencyId)
    {
        // Any id other than GEM or COIN, including null, maps to LEVEL.
        return currencyId == "GEM" ? Currencies.GEM : currencyId == "COIN" ? Currencies.COIN : Currencies.LEVEL;
    }

    public static void OpenStore()
    {
        // Does nothing until the tutorial is done. The header store button is used when present;
        // otherwise the store popup is toggled directly, but only while it is hidden, because
        // toggling a visible popup would close it.
        if (Singleton<PlayerManager>.Instance.IsTutorialDone())
        {
            var headerStoreButton = GameObject.Find("Canvas/StoreButton");

            if (headerStoreButton != null)
            {
                var storeController = headerStoreButton.GetComponent<StoreController>();
                storeController.OpenStore();
            }
            else
            {
                var popupStoreGO = PopupManager.Instance.GetPopup("PopupStore");

                if (popupStoreGO != null)
                {
                    var popupStoreController = popupStoreGO.GetComponent<PopupStoreController>();

                    if (popupStoreController != null && !popupStoreController.IsVisible())
                    {
                        popupStoreController.ToggleVisibility();
                    }
                }
            }
        }
    }

    public static void OpenStoreIfNotVisible()
    {
        var popupStoreGO = PopupManager.Instance.GetPopup("PopupStore");

        if (popupStoreGO != null)
        {
            var popupStoreController = popupStoreGO.GetComponent<PopupStoreController>();

            if (popupStoreController != null && !popupStoreController.IsVisible())
            {
                // Goes through OpenStore, so the tutorial check still applies.
                OpenStore();
            }
        }
    }

    public static void ToggleBlockUI()
    {

        var popup = PopupManager.Instance.GetPopup("PopupBlockingOverlay");

        if (popup != null)
        {

            var popupController = popup.GetComponent<PopupBlockingOverlay>();

            if (popupController != null)
            {
                popupController.ToggleVisibility();
            }

        }
    }

    /// <summary>
    /// Unlike ToggleBlockUI, BlockUI and UnBlockUI set a definite state on the same overlay, so
    /// repeated calls leave it shown or hidden.
    /// </summary>
    public static void BlockUI()
    {

        var popup = PopupManager.Instance.GetPopup("PopupBlockingOverlay");

        if (popup != null)
        {

            var popupController = popup.GetComponent<PopupBlockingOverlay>();

            if (popupController != null)
            {
                popupController.ShowPopup();
            }

        }
    }

    public static void UnBlockUI()
    {

        var popup =  PopupManager.Instance.GetPopup("PopupBlockingOverlay");

        if (popup != null)
        {

            var popupController = popup.GetComponent<PopupBlockingOverlay>();

            if (popupController != null)
            {
                popupController.HidePopup();
            }

        }
    }

   public static void ToggleQuitGamePopup()
   {

        var popup = PopupManager.Instance.GetPopup("PopupQuitGame");

        if (popup != null)
        {

            var popupController = popup.GetComponent<PopupQuitGameController>();

            if (popupController != null)
            {
                popupController.ToggleVisibility();
            }

        }
   }

    public static void OfferWallExit()
    {

        var popup = PopupManager.Instance.GetPopup("PopupOfferWallExit");

        if (popup != null)
        {

            var popupController = popup.GetComponent<PopupBaseController>();

            if (popupController != null)
            {
                popupController.ToggleVisibility();
            }

        }
    }

    public static void OfferWallSuccess()
    {

        var popup = PopupManager.Instance.GetPopup("PopupOfferWallSuccess");

        if (popup != null)
        {

            var popupController = popup.GetComponent<PopupBaseController>();

            if (popupController != null)
            {
                popupController.ToggleVisibility();
            }

        }

    }

    public static void ClearChildElements( Transform parentTransform )
    {

        if ( parentTransform == null )
        {
            return;
        }

        // Unity's Destroy takes effect later in the frame, so the children are still present right
        // after this method returns.
        foreach ( Transform child in parentTransform )
        {
            UnityEngine.Object.Destroy( child.gameObject );   
        }
    
    }

    public static bool IsChanceSuccess(int successValue)
    {
        // The percentage is clamped to 0..100 and Next(0, 100) yields 0-99, so 0 never succeeds,
        // 100 always does, and 30 succeeds on rolls 0-29, i.e. 30% of the time.
        successValue = (int)Mathf.Clamp((float)successValue, 0, 100);
        int chance = rand.Next(0, 100);
        return chance < successValue;
    }

    public static bool IsAnimatorPlaying( Animator animator, int layerIndex = 0 )
    {
        // True while the current state has not finished one pass (normalizedTime below 1) and no
        // transition is running; a looping state past its first cycle reports false.
        return animator.GetCurrentAnimatorStateInfo( layerIndex ).normalizedTime < 1 && !animator.IsInTransition( layerIndex );
    }

    public static bool IsAnimatorPlaying( string stateName, Animator animator, int layerIndex = 0 )
    {

        // Also requires the current state on that layer to have the given name.
        return  IsAnimatorPlaying(animator, layerIndex) && animator.GetCurrentAnimatorStateInfo( layerIndex ).IsName(stateName);
    
    }

    public static T AddUniqueComponent<T>( this GameObject go ) where T : Component
    {

        // A null GameObject returns null; an existing component is returned as is, so this method
        // never adds a second one.
        if (go == null)
            return null;

        T component = go.GetComponent<T>();
        if ( component == null )
        {
            return go.AddComponent<T>();
        }
        return component;
    }

    public static string GetFacebookUrl()
    {
        // Read from the facebook_url config entry on first use; an empty value is looked up again
        // on the next call.
        if (string.IsNullOrEmpty(facebookUrl))
        {
            facebookUrl = Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "facebook_url").value;
        }
        return facebookUrl;
    }

    private static string appStore = null;

    public static string GetStoreUrl()
    {
        if ( !string.IsNullOrEmpty(appStore) )
        {
            return appStore;
        }
        
        // The build check picks the Amazon or Android store URL, and the result is cached in
        // appStore.
        if ( Jalvinix.Common.Utils.IsAmazon() )
        {
            appStore = Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "amazon_store_url").value;
        }
        else
        {
            appStore = Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "android_store_url").value;
        }

        return appStore;
    }
    public static void ClawbertSpeak(string speak, float lifetime = 6f)
    {

        Util.GetClawbertSpeakObject().ClawbertSpeak(speak, lifetime);

    }

    /// <summary>
    /// Looked up by absolute path on every call, so a ClawbertTalk object must exist under the root
    /// Canvas.
    /// </summary>
    public static ClawbertTalkController GetClawbertSpeakObject()
    {
       return GameObject.Find("/Canvas/ClawbertTalk").GetComponent<ClawbertTalkController>();

    }

}
