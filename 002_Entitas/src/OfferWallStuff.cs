/*
 * Opens the offer wall on request and, when giveRewardOnClose is set, grants the gem reward each
 * time the component is disabled.
 */
using UnityEngine;

public class OfferWallStuff : MonoBehaviour {
    public bool giveRewardOnClose;

    public void ShowOfferWall() {
        Singleton<AdManager>.Instance.OnClickOfferWall();
    }

    public void OnDisable() {
        if (giveRewardOnClose) {
            Singleton<AdManager>.Instance.GiveGemsReward();
        }
    }
}
