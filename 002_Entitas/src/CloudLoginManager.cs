/*
 * Handles sign-in to the native game services and exposes a ready flag that turns true once
 * sign-in has settled, whether it succeeded or not. On Start, Amazon builds and players whose
 * stored "GooglePlayStatus" is 2 skip sign-in. Other players go through SignIn, which
 * authenticates only when the service exists and the user is not yet signed in. A failed
 * authentication stores 2 so later launches skip it, and a success stores 1 and initialises the
 * cloud save manager.
 */
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class CloudLoginManager : Singleton<CloudLoginManager>
{
    bool ready;
    public delegate void IsUserSignedIn();
    public event IsUserSignedIn OnIsUserSignedIn;
    void Start()
    {
        if(Jalvinix.Common.Utils.IsAmazon())
        {
            ready = true;
            return;
        }

        if (PlayerPrefs.GetInt("GooglePlayStatus", 0) == 2)
        {
            ready = true;
            return;
        }

        SignIn();
    }

    public bool IsReady()
    {
        return ready;
    }

    private void AuthCallback(bool _success, string _error)
    {
        if (!_success)
        {
            PlayerPrefs.SetInt("GooglePlayStatus", 2);
        }
        ready = true;

        if(OnIsUserSignedIn != null)
        {
            OnIsUserSignedIn();
        }
    }

    public bool IsAvailable()
    {
        // IsReady only means sign-in has finished; this is what tells whether it actually
        // succeeded.
        return NPBinding.GameServices.IsAvailable() && NPBinding.GameServices.LocalUser.IsAuthenticated;
    }

    public void SignOut(Action callback = null)
    {
        NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) =>
        {
            if (_success)
            {
                if(callback != null)
                {
                    callback();
                }
            }
        });
    }

    public void SignIn(Action callback = null)
    {
        if (NPBinding.GameServices.IsAvailable())
        {
            if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
            {
                NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
                {
                    if (_success)
                    {
                        PlayerPrefs.SetInt("GooglePlayStatus", 1);
                        Singleton<CloudSavedGameManager>.Instance.Init();
                        if(callback != null && _success)
                        {
                            callback();
                        }
                    }

                    // Runs for both outcomes, so ready is set and OnIsUserSignedIn fires even
                    // after a failed authentication.
                    AuthCallback(_success, _error);
                });
            }
            else
            {
                ready = true;
            }
        }
        else
        {
            ready = true;
        }
    }

}
