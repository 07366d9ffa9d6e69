/*
 * Opens URLs with Application.OpenURL, including the page and store URLs that Util returns.
 */
using UnityEngine;

public class OpenUrlBehaviour : MonoBehaviour
{
	public void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}

	public void GoToFacebookPage()
	{
		OpenUrl(Util.GetFacebookUrl());
	}

	public void RateUs()
	{
		OpenUrl(Util.GetStoreUrl());
	}
}
