/*
 * Shows one store button: the Amazon one when Utils.IsAmazon returns true, otherwise the Android
 * one.
 */
using UnityEngine;
using Jalvinix.Common;

public class ChooseButtonByPlatformBehaviour : MonoBehaviour {

    [SerializeField]
    private GameObject buttonAndroid;
    [SerializeField]
    private GameObject buttonIOS;


    [SerializeField]
    private GameObject buttonAmazon;


    /// <summary>
    /// All three start hidden so that only the chosen one remains.
    /// </summary>
    void Start () {
        buttonAmazon.SetActive(false);
        buttonIOS.SetActive(false);
        buttonAndroid.SetActive(false);


        if (Utils.IsAmazon())
            buttonAmazon.SetActive(true);
        else
            buttonAndroid.SetActive(true);


    }
}
