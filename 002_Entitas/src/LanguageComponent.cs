/*
 * One row in the language list. Init instantiates the flag prefab, binds the localized name and
 * caches the settings and languages popups, so it must run before Refresh or SetLang. Refresh
 * shows the selection marker only when the saved lang preference equals this row's localization
 * code, and SetLang hands the choice to the settings popup and closes the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageComponent : MonoBehaviour {
	[SerializeField] private Transform flagContainer;
	[SerializeField] private Text langName;
	[SerializeField] private GameObject SelectedLang;

	private Languages langConfig;
	private PopupSettings ps;
	private PopupLanguagesController plc;

	public void Init(Languages lang)
	{
		Instantiate(Resources.Load(lang.flagPath) as GameObject, flagContainer, false);
		Util.AddUniqueComponent<LocalizeMe>(langName.gameObject).UpdateLocalizationKey(lang.localization_key);
		langConfig = lang;
		ps = PopupManager.Instance.GetPopup ("PopupSettings").GetComponent<PopupSettings> ();
		plc = PopupManager.Instance.GetPopup ("PopupLanguages").GetComponent<PopupLanguagesController> ();

		Refresh ();
	}

    public void Refresh()
    {
		if (PlayerPrefs.GetString ("lang") != langConfig.localization) {
			SelectedLang.SetActive (false);
		} else {
			SelectedLang.SetActive (true);
		}
    }

	public void SetLang()
	{
        // Any stored NoText key is removed whenever a language is picked from this row.
        if (PlayerPrefs.HasKey("NoText"))
        {
            PlayerPrefs.DeleteKey("NoText");
        }
		ps.OnLanguageSelected (langConfig, false);
		plc.HidePopup ();
	}
}
