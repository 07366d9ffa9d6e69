/*
 * Fills three banner slots with games from the list, skipping this game by name. Slot 0 gets the
 * first game, or a random other one if the first is this game; slots 1 and 2 get two more distinct
 * random games. Each slot gets its store link and a downloaded cross-promo image, and its game
 * name is kept for click analytics. The slots refill on enable and on each fresh download.
 */
using UnityEngine;
using RensaVia.CrossPromotion;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Analytics;

public class HyperCrossPromo : MonoBehaviour
{
    public GameObject[] banners;
    /// <summary>
    /// One name per banner slot, so banners needs at least three entries.
    /// </summary>
    private string[] gameNames = new string[3];

    public string gameName;

    public void Awake()
    {
        CrossPromotionState.SuccessGamesEvent += HandleGames;
    }

    private void OnEnable()
    {
        if(gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }

        HandleGames(CrossPromotionState.games);
    }

    private void HandleGames(HyperGame[] games)
    {
        if(games == null)
            return;

        //Main
        int random = UnityEngine.Random.Range(1, games.Length);
        if(games[0].name != gameName)
        {
            SetGame(0, games[0]);
            // 0 marks the index to exclude from the other two picks; GetTwoRandomGames here never
            // draws index 0 anyway.
            random = 0;
        }
        else if(random < games.Length)
        {
            SetGame(0, games[random]);
        }

        //Rest
        HyperGame[] resultGames = GetTwoRandomGames(random, 1, games.Length, games);
        SetGame(1, resultGames[0]);
        SetGame(2, resultGames[1]);
    }

    private HyperGame[] GetTwoRandomGames(int cantUse, int minItt, int maxItt, HyperGame[] games)
    {
        HyperGame[] results = new HyperGame[2];
        // Counts usable indices so that no more picks are attempted than exist. Example: games
        // [A,B,C,D] with gameName A and cantUse 2 leave B and D eligible, so both are picked in
        // random order.
        int eligible = 0;
        for (int j = minItt; j < maxItt; j++)
        {
            if(j != cantUse && games[j].name != gameName)
                eligible++;
        }
        for (int i = 0; i < 2 && i < eligible; i++)
        {
            int random = cantUse;
            // A rejected draw resets random to cantUse to force another draw; rejected draws are
            // this game and, for the second pick, the first pick again.
            while (random == cantUse)
            {
                random = UnityEngine.Random.Range(minItt, maxItt);

                if(games[random].name == gameName)
                {
                    random = cantUse;
                }
                else if(i > 0 && results[0] == games[random])
                {
                    random = cantUse;
                }
                else
                {
                    results[i] = games[random];
                }
            }
        }
        return results;
    }

    private void SetGame(int bannerItt, HyperGame game)
    {
        // Picks left unfilled are null, so their banners keep whatever they showed.
        if(game == null)
            return;

        banners[bannerItt].GetComponent<GoToWeb>().SetWebLink( Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);

        StartCoroutine(DownloadAndSetImg(banners[bannerItt].GetComponent<Image>(), game.crossPromo));
        gameNames[bannerItt] = game.name;
    }

    private IEnumerator DownloadAndSetImg(Image image, string url)
    {
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;

        www.LoadImageIntoTexture(texture);

        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
        image.enabled = true;
    }

    /// Analytics
    public void ClickBannerPromo(int value)
    {
        string eventName = "Banner Promo Click";
        Dictionary<string, object> dictparameters = new Dictionary<string, object>();
        dictparameters.Add("Game Name", gameNames[value]);
        Analytics.CustomEvent(eventName, dictparameters);
    }
}
