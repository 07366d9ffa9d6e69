/*
 * After initialization, caches the store URL and shows the Amazon rate button on Amazon builds and
 * the Android one otherwise, leaving iOS hidden. RateUs marks the profile as having rated, toggles
 * the popup and opens that URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Jalvinix.Common;


public class RateUsPopupController : PopupBaseController {

    private String appStore = "";
    
    [SerializeField]
    GameObject buttonAndroid, buttonIOS, buttonAmazon;
    
    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }
        
        appStore = Util.GetStoreUrl();
 
        buttonAmazon.SetActive(false);
        buttonIOS.SetActive(false);
        buttonAndroid.SetActive(false);
        
        if (Utils.IsAmazon()) {
            buttonAmazon.SetActive(true);
        } else {
            buttonAndroid.SetActive(true);
        }
    }

    public void RateUs()
    {
        PlayerManager.Instance.MarkProfileThatRatedUs();
        this.ToggleVisibility();

        Application.OpenURL(appStore);
    }
}
