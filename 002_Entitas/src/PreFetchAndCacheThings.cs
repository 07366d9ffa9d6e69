/*
 * Fills the data model's static caches once the data model is loaded, then reports ready.
 * ContentData's prefetch reads the player's current machine and owned toys, so it runs after the
 * player profile has loaded. The profile is waited for in the same order start-up uses (cloud
 * login, cloud save, remote notifications, then the player), so the profile still loads after the
 * cloud copy can be read. The player's own start needs the task groups cached first, which is why
 * the other caches are filled before the player is asked for.
 */
using System.Collections;
using UnityEngine;

public class PreFetchAndCacheThings : Singleton<PreFetchAndCacheThings>
{
    private bool ready = false;

    private IEnumerator Start()
    {
        while (!Singleton<DAO>.Instance.IsReady())
        {
            yield return null;
        }

        Egg.Prefetch();
        EggTime.Prefetch();
        EggContent.Prefetch();
        Machine.Prefetch();
        MachineUnlockToast.Prefetch();
        ResetContentTime.Prefetch();
        Hat.Prefetch();
        Toy.PreFetch();
        DailySpin.Prefetch();
        Task.Prefetch();
        Reward.Prefetch();
        Currency.Prefetch();
        Boost.Prefetch();

        while (!Singleton<CloudLoginManager>.Instance.IsReady())
        {
            yield return null;
        }

        while (!Singleton<CloudSavedGameManager>.Instance.IsReady())
        {
            yield return null;
        }

        while (!Singleton<RemoteNotificationManager>.Instance.IsReady())
        {
            yield return null;
        }

        while (!Singleton<PlayerManager>.Instance.ready)
        {
            yield return null;
        }

        ContentData.Prefetch();

        ready = true;
    }

    public bool IsReady()
    {
        return ready;
    }
}
