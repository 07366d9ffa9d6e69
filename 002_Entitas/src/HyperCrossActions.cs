/*
 * Persistent component that downloads the cross-promotion game list and hands the reply to
 * CrossPromotionState, which caches it and notifies listeners such as HyperCrossList and
 * HyperCrossPromo; it also opens the banner panel.
 */
using UnityEngine;
using UnityEngine.Analytics;
using RensaVia.CrossPromotion;
using System.Collections;

public class HyperCrossActions : MonoBehaviour
{
    public bool downloadOnEnable;
    /// <summary>
    /// Set by the first instance to wake; later instances keep the existing reference.
    /// </summary>
    public static HyperCrossActions instance;
    public GameObject crossPromoBanners;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        // Downloads only when no fresh list is cached, since CrossPromotionState.games reads as
        // null when it was never fetched or is over a day old.
        if(CrossPromotionState.games == null && downloadOnEnable)
            GetGames();

        // Keeps the object across scene loads, so a running download coroutine is not cut off.
        DontDestroyOnLoad(gameObject);
    }

    public void Refresh()
    {
    }

    private void HandleGames(HyperGame[] games)
    {
    }

    /// <summary>
    /// Gets the games.
    /// </summary>
    public void GetGames ()
    {
        StartCoroutine ( GetGamesRutine () );
    }

    IEnumerator GetGamesRutine ()
    {
        WWW www = new WWW ( CrossPromotionState.URL );
        yield return www;
        if ( www.error != null )
        {
            CrossPromotionState.FailedCall ( www.error );
        }
        else
        {
            CrossPromotionState.SuccesfullCall ( www.text );
        }
    }

    public void ShowCrossPromo()
    {
        crossPromoBanners.SetActive(true);
        Analytics.CustomEvent("Banner Promo Show");
    }
}
