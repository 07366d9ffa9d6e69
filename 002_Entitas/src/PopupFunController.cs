/*
 * Yes opens the cached rate-us popup and closes this one, and no only closes this one.
 */
using System.Collections;
using Jalvinix;
using UnityEngine;

public class PopupFunController : PopupBaseController
{

    private RateUsPopupController rupc;

    // Use this for initialization
    IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        // rupc is set only after initialization, so OnYesTap needs Start to have finished.
        rupc = Singleton<PopupManager>.Instance.GetPopup("PopupRateUS").GetComponent<RateUsPopupController>();
    }

    public void OnYesTap()
    {
        rupc.ToggleVisibility();
        ToggleVisibility();
    }

    public void OnNoTap()
    {
        ToggleVisibility();
    }
}
