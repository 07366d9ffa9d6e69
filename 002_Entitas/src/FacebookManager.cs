/*
 * Starts the Facebook SDK when the object starts. It marks itself ready once setup finishes, or
 * straight away if the SDK was already set up. It logs an app activation on setup and on every
 * resume, and freezes game time while the SDK covers the game. Login asks for read permissions,
 * and Logout also writes a saved login flag.
 */
using Facebook.Unity;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookManager : Singleton<FacebookManager>
{
	bool ready = false;
	int coroutineCount = 0 ;

	public delegate void FacebookLogin();

	public static event FacebookLogin OnFacebookLogin;

	public void Start()
	{
		if (!FB.IsInitialized)
			FB.Init(InitCallback, OnHideUnity);
		else
		{
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
			ready = true;
		}
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			// Signal an app activation App Event
			FB.ActivateApp();
		}

		if (FB.IsLoggedIn)
		{
			ready = true;
			return;
		}

		ready = true;
	}

	private void OnHideUnity(bool isGameShown)
	{
		// A timeScale of 0 stops time-scaled updates until the SDK hands focus back.
		if (!isGameShown)
		{
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	public bool IsReady(){
		return ready;
	}

	public void Login()
	{
		var perms = new List<string>() { "public_profile", "email","user_friends"};
		FB.LogInWithReadPermissions(perms, AuthCallback);

	}

	private void AuthCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{
			// After a successful login the access token is refreshed, with no callback.
			FB.Mobile.RefreshCurrentAccessToken(null);
			var accessToken = AccessToken.CurrentAccessToken;
		}
	}

	IEnumerator CheckForCoroutineCompleted()
	{
		while (coroutineCount > 0)
			yield return null;

		ready = true;
	}

	public void Logout()
	{
		FB.LogOut();
		// Stores 0 under the key "FACEBOOK_LOGIN" in PlayerPrefs.
		PlayerPrefs.SetInt("FACEBOOK_LOGIN", 0);
	}

	private void OnApplicationPause(bool pause) {
		// Runs on resume, when pause is false, and not when going into the background.
		if( ! pause)
			FB.ActivateApp();
	}
}
