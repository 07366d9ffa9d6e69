// Stand-in for the Facebook SDK for Unity (Facebook.Unity: FB, AccessToken, ILoginResult); answers as a device with the Facebook app would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult
	{
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public DateTime ExpirationTime { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	public static class FB
	{
		sealed class LoginResult : ILoginResult { }

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		/// <summary>
		/// Completes at once and calls onInitComplete at once, and onHideUnity is ignored. The real
		/// SDK calls back once loading finishes.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			Debug.Log("[facebook] initialized");
			onInitComplete?.Invoke();
		}

		public static void ActivateApp()
		{
			if (IsInitialized) Debug.Log("[facebook] app activated");
		}

		// The local user grants the asked permissions; the token is local to this run.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (!IsInitialized) { Debug.LogError("[facebook] LogInWithReadPermissions before FB.Init"); return; }
			AccessToken.CurrentAccessToken = new AccessToken
			{
				TokenString = Guid.NewGuid().ToString("N"),
				UserId = "local-user",
				ExpirationTime = DateTime.Now.AddDays(60),
				Permissions = new List<string>(permissions ?? new string[0])
			};
			Debug.Log("[facebook] logged in (" + string.Join(", ", AccessToken.CurrentAccessToken.Permissions) + ")");
			callback?.Invoke(new LoginResult());
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Debug.Log("[facebook] logged out");
		}

		public static class Mobile
		{
			/// <summary>
			/// Only moves the local expiry 60 days ahead; the real SDK asks Facebook for a new
			/// token.
			/// </summary>
			public static void RefreshCurrentAccessToken(FacebookDelegate<ILoginResult> callback = null)
			{
				AccessToken token = AccessToken.CurrentAccessToken;
				if (token != null) token.ExpirationTime = DateTime.Now.AddDays(60);
				callback?.Invoke(new LoginResult());
			}
		}
	}
}
