/*
 * Drives a sign-in/sign-out button for the game service. Start waits for InitializationManager,
 * sets the button label and subscribes to CloudLoginManager sign-in changes; OnDestroy removes
 * that subscription. A tap either signs out, deleting local player data and quitting, or signs in
 * and then checks the cloud save. If the cloud save decrypts to player data, a conflict popup is
 * shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GooglePlayController : MonoBehaviour {
	[SerializeField] private Text signInText;
	[SerializeField] private TextMeshProUGUI signInTextTMPro;
	[SerializeField] private LocalizeMe localizeMe;

	private bool continueFlag = false;

	private IEnumerator Start () {
		while (!InitializationManager.Instance.IsReady ()) {
			yield return null;
		}
		CheckPlayerStatus ();
		CloudLoginManager.Instance.OnIsUserSignedIn += ChangeOnSignInStatus;
	}

	private void SetText (string localizedText) {
		// The TextMeshPro label wins when both labels are assigned.
		if (signInTextTMPro != null) {
			signInTextTMPro.text = localizedText;
		} else if (signInText != null) {
			signInText.text = localizedText;
		}
	}

	public void CheckPlayerStatus () {
		// Only the logged-out branch writes the text directly; both branches set the key before
		// DoReplace.
		if (NPBinding.GameServices.LocalUser.IsAuthenticated) {
			localizeMe.textToLocalize = "popup_menu_android_logout";
		} else {
			SetText (LocalizationManager.GetLocalizationTextStatic ("popup_menu_android_login"));
			localizeMe.textToLocalize = "popup_menu_android_login";
		}
		localizeMe.DoReplace ();
	}

	public void SignOut () {
		CloudLoginManager.Instance.SignOut (() => {
			PlayerManager.Instance.DeletePlayerData ();
			// The status is stored before the quit, so the value is there on the next launch.
			PlayerPrefs.SetInt ("GooglePlayStatus", 2);
			Application.Quit ();
		});
	}

	public void SignIn () {
		CloudLoginManager.Instance.SignIn (() => {
			StartCoroutine (CheckForProgress ());
		});
	}

	public void OnClick () {
		if (NPBinding.GameServices.LocalUser.IsAuthenticated) {
			SignOut ();
		} else {
			SignIn ();
		}
	}

	private IEnumerator CheckForProgress () {
		string savedString = CloudSavedGameManager.Instance.Load ();
		if (savedString != null) {
			PlayerData data = PlayerManager.Instance.DecryptString (savedString);
			if (data != null) {
				// The popup gets this controller along with the decoded cloud data.
				PopupManager.Instance.GetPopup ("PopupConflictingDataOnSave").GetComponent<PopupOnlineSavedData> ().Init (this, data);
				PopupManager.Instance.GetPopup ("PopupConflictingDataOnSave").GetComponent<PopupOnlineSavedData> ().ShowPopup ();
			}
		} else {
			// With no cloud save there is nothing to resolve, so the wait below ends at once.
			continueFlag = true;
		}

		while (!continueFlag) {
			yield return null;
		}
	}

	public void ChangeOnSignInStatus () {
		CheckPlayerStatus ();
	}

	private void OnDestroy () {
		// The manager can already be gone during teardown, so the handler is only removed when it
		// exists.
		if (CloudLoginManager.Instance != null) {
			CloudLoginManager.Instance.OnIsUserSignedIn -= ChangeOnSignInStatus;
		}
	}

	public void ContinueWihtCheckForProgress () {
		continueFlag = true;
	}
}
