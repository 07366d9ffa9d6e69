/*
 * Settings popup that restores the music, sound effect and local notification toggles from
 * PlayerPrefs, shows the device id and the game version, and switches the language. Start waits
 * for initialization and then applies the current language with forced set, so the flag and the
 * label are built even though the language has not changed. The toggle handlers store strings and
 * save at once. A string overload looks up the Languages record and passes it to the main language
 * handler.
 */
using System.Collections;
using System.Linq;
using Jalvinix.Common;
using UnityEngine;
using UnityEngine.UI;

public class PopupSettings : PopupBaseController
{
    [SerializeField] private Toggle musicToggle;
    [SerializeField] private Toggle sfxToggle;
    [SerializeField] private Toggle localNotificationToggle;
    [SerializeField] private Text   userId;
    [SerializeField] private Text   gameVersion;
    [SerializeField] private Transform flag;
    [SerializeField] private Text langName;
    
	private IEnumerator Start()
    {
        while( !Singleton<InitializationManager>.Instance.IsReady() )
        {
            yield return null;
        }
        
		// A missing key falls back to "True", so each toggle starts on.
		musicToggle.isOn = PlayerPrefs.GetString("musicOn","True") == "True";
		sfxToggle.isOn = PlayerPrefs.GetString("sfxOn","True") == "True";
		localNotificationToggle.isOn = PlayerPrefs.GetString("localNotification","True") == "True";
		
		// Initialize :)
		userId.text = string.Format( Singleton<LocalizationManager>.Instance.GetLocalizationText( "popup_settings_uuid" ), SystemInfo.deviceUniqueIdentifier );
		gameVersion.text = string.Format( Singleton<LocalizationManager>.Instance.GetLocalizationText( "popup_settings_game_version" ), Bow3Version.version + " - " + Utils.GetPlatformName() );
		OnLanguageSelected(Singleton<LocalizationManager>.Instance.GetCurrentLanguage(), true);
	}

	public void ChangeMusic( bool on )
	{
		// bool + "" yields "True" or "False", which matches the comparison in Start.
		PlayerPrefs.SetString("musicOn" , on+"");
		Singleton<AudioManager>.Instance.ToggleMusic( on );
        PlayerPrefs.Save();
	}

	public void ChangeSfx( bool on )
	{
		PlayerPrefs.SetString("sfxOn" , on+"");
		Singleton<AudioManager>.Instance.ToggleSfx( on );
        PlayerPrefs.Save();
	}

	public void ChangeLocalNotification( bool on )
	{
		// This setting is only stored here and is not applied anywhere else in this popup.
		PlayerPrefs.SetString("localNotification" , on+"");
        PlayerPrefs.Save();
	}

	public void OnLanguageSelected( Languages lang, bool forced = false )
	{
		var language = lang.localization;
		// Does nothing when the language is unchanged, unless forced is set.
		if (language != Singleton<LocalizationManager>.Instance.GetCurrentLanguage() || forced)
		{
			Singleton<LocalizationManager>.Instance.ChangeLanguage( language );
			PlayerPrefs.SetString("lang", language);
			PlayerPrefs.Save();
			
			// Toggle flag in use
			Utils.RemoveAllChildren( flag );
			// The old flag is removed and the selected language's flag prefab is instantiated in
			// its place.
			Instantiate( Resources.Load( lang.flagPath ) as GameObject, flag );
			
			// Modify text
			( Util.AddUniqueComponent<LocalizeMe>( langName.gameObject ) ).UpdateLocalizationKey( lang.localization_key );
		}
	}

	public void OnLanguageSelected( string language, bool forced )
	{
		// An unknown language code matches no record and is ignored.
		Languages selectedLang = Singleton<DAO>.Instance.data.Parameters.Languages.FirstOrDefault( x => x.localization == language );
		if (selectedLang != null)
		{
			OnLanguageSelected( selectedLang, forced );
		}
	}

	public void OpenLanguagePopup()
	{
		Singleton<PopupManager>.Instance.GetPopup( "PopupLanguages" )
			.GetComponent<PopupLanguagesController>().ToggleVisibility();
	}
}
