/*
 * Shows gems won. The string overload mutes or unmutes the popup's audio from the sfxOn pref,
 * which defaults to "True". It then swaps in the gem asset and sets the amount text. Only the Gem
 * overload also shows the popup.
 */
using Jalvinix.Common;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PopupGetGemController : PopupBaseController
{
    [SerializeField] private PopupAnimationsBehaviour gemsPopup;
    [SerializeField] private GameObject gemImage;
    [SerializeField] private Text _text;
    public AudioSource audioS;

    public void Init(Gem gem)
    {
        Init(gem.assetPath, gem.gemsAmount);
        ShowPopup();
    }

    public void Init(string assetPath, int gemsAmount)
    {
        if (PlayerPrefs.GetString("sfxOn", "True") == "True")
        {
            audioS.volume = 1;
        }
        else
        {
            audioS.volume = 0;
        }
        Utils.RemoveAllChildren(gemImage.transform);
        Instantiate(Resources.Load(assetPath) as GameObject, gemImage.transform, false);
        _text.text = gemsAmount.ToString();
    }
}
