/*
 * Rewarded videos and the offer wall through ironSource. RewardWithAd shows a rewarded video and
 * calls back, when it closes, with whether it was watched to its reward (false at once when no
 * video is available). isShowingAd is true while a video is open. Gems credited by the offer wall
 * are kept and the offer-wall success popup is shown; GiveGemsReward, called when that popup
 * closes, gives them to the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
    public bool isShowingAd = false;

    private Action<bool> onAdFinished;
    private bool rewarded = false;
    private int offerWallGems = 0;

    private void Awake()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent += OnRewardedVideoAdOpened;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewarded;
        IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosed;
        IronSourceEvents.onOfferwallAdCreditedEvent += OnOfferwallAdCredited;
    }

    public bool IsReady()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public void RewardWithAd(Action<bool> callback)
    {
        if (!IsReady())
        {
            callback(false);
            return;
        }

        onAdFinished = callback;
        rewarded = false;
        IronSource.Agent.showRewardedVideo();
    }

    public void OnClickOfferWall()
    {
        IronSource.Agent.showOfferwall();
    }

    public void GiveGemsReward()
    {
        if (offerWallGems > 0)
        {
            Singleton<PlayerManager>.Instance.GiveGems(offerWallGems);
            offerWallGems = 0;
        }
    }

    private void OnRewardedVideoAdOpened()
    {
        isShowingAd = true;
    }

    private void OnRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        rewarded = true;
    }

    private void OnRewardedVideoAdClosed()
    {
        isShowingAd = false;

        Action<bool> callback = onAdFinished;
        onAdFinished = null;
        if (callback != null)
        {
            callback(rewarded);
        }
    }

    private void OnOfferwallAdCredited(Dictionary<string, object> credits)
    {
        offerWallGems += Convert.ToInt32(credits["credits"]);
        Util.OfferWallSuccess();
    }
}
