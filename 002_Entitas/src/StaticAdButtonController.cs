/*
 * Shows a static watch-ad button once ads are ready and PlayerManager reports no free slot. The
 * button stays hidden until the tutorial is done. Start waits for initialization, then fetches the
 * ad confirmation popup controller and calls Init. Init subscribes to EggManager's slot event and
 * to the popup's finish event, then starts polling. Polling checks AdManager every five seconds
 * and stops at the first check that finds ads ready. ViewingStaticAdButtonAd clears the ready flag
 * and starts a new round of polling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaticAdButtonController : MonoBehaviour
{

	public WatchAdBehaviour watchAdBehaviour;
	public GameObject buttonContainer;
	public UnityEngine.UI.Text coinsAmount;

    bool adsAreReady = false;

    PopupConfirmAdWatchController pcawc;

    private IEnumerator Start()
	{
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }
        // The popup must exist by name, because Init subscribes to its event right after this
        // lookup.
        pcawc = PopupManager.Instance.GetPopup("PopupConfirmAdWatch").GetComponent<PopupConfirmAdWatchController>();
        Init();
    }


    public void Init()
    {
        // Removing before adding keeps the handler registered once if Init runs again.
        EggManager.Instance.hasNextFreeSlot -= ShowAdButton;
        EggManager.Instance.hasNextFreeSlot += ShowAdButton;

        pcawc.OnFinishConfirmedAdWatch += InitCheck;

        InitCheck();
    }

    private void AdsAreReady()
    {
        adsAreReady = true;
    }

    private void InitCheck()
    {
        StartCoroutine(CheckAdButtonShow());
    }

    private IEnumerator CheckAdButtonShow()
    {
        // The loop ends at the first check that finds ads ready. If a free slot exists at that
        // moment, the button is hidden and stays hidden until an event or a new round of polling
        // changes it.
        while (!adsAreReady)
        {
            yield return new WaitForSeconds(5);
            adsAreReady = AdManager.Instance.IsReady();

            // An empty or null free slot is the condition for showing the button.
            if (adsAreReady && string.IsNullOrEmpty(PlayerManager.Instance.GetFreeSlot()))
            {
                ShowAdButton();
            }
            else
            {
                buttonContainer.SetActive(false);
            }
        }
    }

    private void ShowAdButton(bool shouldShow)
    {

        // The button is shown only when the event passes false and ads are ready. Any other
        // combination hides it.
        if (shouldShow == false && adsAreReady)
        {
            ShowAdButton();
        }
        else
        {
            buttonContainer.SetActive(false);
        }
    }

    private void ShowAdButton()
    {
        // Until the tutorial is done, the button's current state is left unchanged.
        if (!PlayerManager.Instance.IsTutorialDone())
        {
            return;
        }

        if (coinsAmount != null)
		{
            // The label is refreshed from AdCoinsManager every time the button is shown.
            coinsAmount.text = AdCoinsManager.Instance.GetCoinsAmountPerToysOwned().ToString();
        }

        buttonContainer.SetActive(true);
    }

	public void ViewingStaticAdButtonAd()
    {
        //Set the ad no longer active so another one can appear
        adsAreReady = false;

        //Check to see if there is another ads ready
        StartCoroutine(CheckAdButtonShow());
    }

	public void OnStaticAdButtonTap()
	{
        watchAdBehaviour.OpenConfirmationPopup(AdCoinsManager.Instance.GetCoinsAmountPerToysOwned());
    }
}
