/*
 * Debug panel that hides itself at Start; ShowAd requests a rewarded ad and ignores the result.
 */
using UnityEngine;

public class DebugFunctions : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void ShowAd()
    {
        Singleton<AdManager>.Instance.RewardWithAd((result) =>
        {
        });
    }

    public void DeleteProfile()
    {

    }
}
