/*
 * Looks up achievement definitions loaded by Achievement.GetAll and reports them to the platform
 * game services. Start waits for InitializationManager before loading the list, and each lookup
 * loads it itself if called first, so callers need not wait for IsReady. On a player's first
 * grant, TryToGrantAchievement also reports every lower-amount achievement of the same type, then
 * sets the player's achievement-received flag before reporting the requested one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsManager : Singleton<AchievementsManager>
{
    private bool ready = false;

    private List<Achievement> achievements = new List<Achievement>();

    private IEnumerator Start()
    {
        while (!Singleton<InitializationManager>.Instance.IsReady())
        {
            yield return null;
        }

        Init();
    }

    private void Init()
    {
        // Replaces the list outright, so when a lookup calls Init before Start has, the list is
        // reloaded rather than duplicated.
        achievements = Achievement.GetAll();

        ready = true;
    }

    public bool IsReady()
    {
        return ready;
    }

    public Achievement GetAchievement(string id)
    {

        if (!IsReady())
        {
            Init();
        }

        // Linear scan that returns the first match; with duplicate ids the earlier entry wins, and
        // an unknown id gives null.
        foreach (Achievement a in achievements)
        {
            if (a.id == id)
            {
                return a;
            }
        }

        return null;
    }

    public Achievement GetAchievementByTypeAndAmount(AchievementType type, int amount)
    {
        if (!IsReady())
        {
            Init();
        }

        foreach (Achievement a in achievements)
        {
            // The enum is compared with the string type field through its ToString name, so the
            // data must spell types exactly as the enum members.
            if (a.type == type.ToString() && a.amount == amount)
            {
                return a;
            }
        }

        return null;
    }

    public List<Achievement> GetPreviousAchievementsByAmount(Achievement achievement)
    {
        if (!IsReady())
        {
            Init();
        }

        List<Achievement> achievementsList = new List<Achievement>();

        foreach (Achievement a in achievements)
        {
            // Only strictly lower amounts are kept, so the given achievement is excluded; e.g.
            // with amounts 10, 50 and 100 of one type, passing the 50 entry returns only the 10
            // entry.
            if (a.type == achievement.type && a.amount < achievement.amount)
            {
                achievementsList.Add(a);
            }
        }

        return achievementsList;
    }

    public void TryToGrantAchievement(Achievement a)
    {

        if (a == null)
        {
            return;
        }

        // While cloud login is unavailable nothing is reported and the flag stays unset, so the
        // back-fill can still run on a later grant.
        if (!Singleton<CloudLoginManager>.Instance.IsAvailable())
        {
            return;
        }

        if (!Singleton<PlayerManager>.Instance.HasReceivedAnyAchievement())
        {
            foreach (Achievement previous in GetPreviousAchievementsByAmount(a))
            {
                // Progress 100 marks each earlier tier as complete; no completion callback is
                // passed.
                NPBinding.GameServices.ReportProgress(previous.id, 100, null);
            }

            Singleton<PlayerManager>.Instance.SetAchievementReceivedFlag();
        }

        NPBinding.GameServices.ReportProgress(a.id, 100, null);
    }

    public void TryToGrantAchievement(AchievementType type, int amount)
    {

        // A null result (no match for type and amount) is handed on and dropped by the other
        // overload's null check.
        Achievement a = GetAchievementByTypeAndAmount(type, amount);

        TryToGrantAchievement(a);
    }

}
