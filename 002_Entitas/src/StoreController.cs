/*
 * Fills the store popup with IAP items once initialization is ready. It rebuilds the premium
 * section whenever InitializationManager raises OnGoingOnline. OpenStore fetches the popup first
 * if it has not been fetched yet.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class StoreController : MonoBehaviour
{
  [SerializeField] private GameObject popupStore = null;
  [SerializeField] private PopupStoreController psc = null;

  IEnumerator Start()
  {
    while (!Singleton<InitializationManager>.Instance.IsReady())
    {
        yield return null;
    }

    // The subscription is removed in OnDestroy.
    Singleton<InitializationManager>.Instance.OnGoingOnline += InitThingsWithInternet;

    Init();
  }

  public void OpenStore()
  {
      if (popupStore == null)
          Init();
      
      psc.ToggleVisibility();
  }

  /// <summary>
  /// Adds every IAP entry, then hides the premium section if IAP cannot be used.
  /// </summary>
  private void Init()
  {
    popupStore = Singleton<PopupManager>.Instance.GetPopup("PopupStore");
    psc = popupStore.GetComponent<PopupStoreController>();
    foreach (var iap in Singleton<DAO>.Instance.data.Store.IAP)
    {
        psc.AddItem(iap);
    }

        if (!Singleton<IAPController>.Instance.IsAbleTouse())
        {
            psc.HidePremiumStore();
        }
    }

    /// <summary>
    /// The online flag is not read; each event clears the premium items, re-adds all PREMIUM
    /// entries and shows the section.
    /// </summary>
    private void InitThingsWithInternet(bool online)
    {
        psc.ClearPremiumContentItems();
        foreach (var item in Singleton<DAO>.Instance.data.Store.IAP.Where(x => x.chargesType == "PREMIUM").ToList())
        {
            psc.AddItem(item);
        }

        psc.ShowPremiumStore();
    }

  void OnDestroy()
  {
      // The singleton may already be gone during teardown, hence the null check.
      if (Singleton<InitializationManager>.Instance != null)
          Singleton<InitializationManager>.Instance.OnGoingOnline -= InitThingsWithInternet;
  }
}
