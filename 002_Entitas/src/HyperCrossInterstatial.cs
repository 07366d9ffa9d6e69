/*
 * Picks one promoted game from the cached list, downloads its interstitial image, and shows the
 * interstitial UI once the image is ready, the tutorial is done, no scene change intervened and
 * the cool-down has passed. The game setter calls Refresh, which starts DownloadImg; DownloadImg
 * sets hasBeenLoaded, which Start polls. A successful image is cached in PlayerPrefs and reused
 * when a later download fails. Each show stores a timestamp and sends an analytics event.
 */
using UnityEngine;
using RensaVia.CrossPromotion;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System;

public class HyperCrossInterstatial : MonoBehaviour
{
    public GameObject background;
    public GoToWeb webPageBtn;
    public string gameName;
    public Image overlay;
    /// <summary>
    /// True when the shown image came from the PlayerPrefs cache; Refresh then stops downloading
    /// and takes the link from the stored "WebLink".
    /// </summary>
    private bool usingMemory;
    
    private Image _image;
    public Image image {
        get {
            if (_image == null) {
                _image = background.GetComponent<Image>();
            }
            return _image;
        }
        set {
            _image = value;
            Refresh();
        }
    }

    public GameObject uiGO;

    /// <summary>
    /// hasBeenLoaded is set by DownloadImg; cancelLoad is set by a scene load or by the cool-down
    /// check in Start.
    /// </summary>
    private bool hasBeenLoaded;
    private bool cancelLoad;
    public int minutesToShowNextBanner = 1440;
    public float loadingTimeLogo = 2.1f;
    public bool cancelLoadWhenChangingScene = true;

    public string tutorialFinishedPlayerPrefsKey;
    
    private HyperGame _game;
    public HyperGame game {
        get{
            return _game;
        }
        set {
            _game = value;
            Refresh();
        }
    }

    IEnumerator Start()
    {
        if(gameName == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: Add a Game Name!");
        }

        if(tutorialFinishedPlayerPrefsKey == string.Empty)
        {
            Debug.LogError("HyperCrossInterstatial.cs:: There should be a Tutorial PlayerPref!");
        }

        if(overlay != null)
            overlay.enabled = false;

        // Read before the wait; null when the list was never fetched or is over a day old, in
        // which case no game is picked.
        HyperGame[] gamesList = CrossPromotionState.games;

        yield return new WaitForSeconds(1f);

        if (gamesList != null)
        {
            // listPrio2 holds indices with cross_promotion of 2 or more and listPrio1 those above
            // 0, so every listPrio2 index is also in listPrio1.
            List<int> listPrio2 = new List<int>();
            List<int> listPrio1= new List<int>();
            
            for(int i=0; i<gamesList.Length; i++)
            {
                if (gamesList[i].cross_promotion >= 2)
                {
                    listPrio2.Add(i);
                }
                if(gamesList[i].cross_promotion > 0)
                {
                    listPrio1.Add(i);
                }
            }
            
            // If no game has cross_promotion above 0, this default index 0 is used even if it is
            // this game.
            int random = listPrio2.Count > 0 ? listPrio2[0] : 0;
            // Priotity Games
            if(listPrio2.Count > 0)
            {
                // When the only top-priority game is this one, another game with cross_promotion
                // above 0 is drawn if there is one; otherwise this game stays selected.
                if(listPrio2.Count == 1 && gamesList[listPrio2[0]].name == gameName)
                {
                    if (listPrio1.Count > 1)
                    {
                        //Chache random
                        int ittTest = 0;
                        random = listPrio2[0];
                        // Draws at most 11 times; if every draw hits the excluded game, the last
                        // draw is kept.
                        while(random == listPrio2[0] || ittTest > 10)
                        {
                            random = listPrio1[UnityEngine.Random.Range (0, listPrio1.Count)];
                            ittTest++;
                            if(ittTest > 10)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    //Chache random
                    int ittTest = 0;
                    // Example: cross_promotion values [0,2,1,2] with this game at index 1 give
                    // listPrio2 [1,3], so draws repeat until index 3 comes up.
                    do {
                        random = listPrio2[UnityEngine.Random.Range (0, listPrio2.Count)];
                        ittTest++;
                        if(ittTest > 10)
                        {
                            break;
                        }
                    } while(gamesList[random].name == gameName);
                }
            }
            else if (listPrio1.Count > 0)
            {
                //Chache random
                int ittTest = 0;
                do {
                    random = listPrio1[UnityEngine.Random.Range (0, listPrio1.Count)];
                    ittTest++;
                    if(ittTest > 10)
                    {
                        break;
                    }
                } while(gamesList[random].name == gameName);
            }
            
            game = gamesList[random];
        }
        
        // Subscribed only after the one-second wait, so a scene load before then does not cancel
        // the show.
        SceneManager.sceneLoaded += OnLevelLoad;
        // GetInt returns 0 for a missing key, so nothing is shown until the tutorial key holds a
        // non-zero value, unless the key name is "Skip".
        if(PlayerPrefs.GetInt(tutorialFinishedPlayerPrefsKey) != 0 || tutorialFinishedPlayerPrefsKey == "Skip")
        {
            yield return new WaitForSeconds(loadingTimeLogo);
            int tries = 0;

            // After the logo delay, polls every 0.2 s for up to 51 checks, about 10 seconds,
            // stopping early on cancel.
            while (!hasBeenLoaded && tries <= 50)
            {
                if (cancelLoad)
                    break;

                yield return new WaitForSeconds(0.2f);
                tries++;
            }

            if (PlayerPrefs.HasKey("lastTimeBannerShown"))
            {
                // The stored time was written with DateTime.Now.ToString(), so it is parsed with
                // the same current culture.
                DateTime lastDate = DateTime.Parse(PlayerPrefs.GetString("lastTimeBannerShown"));
                // Example: with the default 1440 minutes, a banner shown 23 hours ago cancels this
                // show, while one shown 25 hours ago does not.
                if(DateTime.Now <= lastDate.AddMinutes(minutesToShowNextBanner))
                {
                    cancelLoad = true;
                }
            }
            if (hasBeenLoaded && cancelLoad == false)
            {
                // Reached only if the image loaded, from the network or the cache.
                uiGO.SetActive(true);
                if(overlay != null)
                    overlay.enabled = true;

                ShowCrossPromo(game.name);
            }
        }
    }

    public void ClickBanner(string value)
    {
        ClickCrossPromo(value);
    }

    public void ClickPromo()
    {
       ClickCrossPromo(game.name);
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoad;
    }

    // Refresh
    public void Refresh()
    {
        // After a cached fallback image, later Refresh calls keep that image and only restore the
        // link saved in PlayerPrefs.
        if( game != null && !usingMemory)
        {
            SetPicture(game.intersitial, true);
            // Uses the Android link on Android and the iOS link on every other platform, and saves
            // it for offline use.
            webPageBtn.SetWebLink( Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
            PlayerPrefs.SetString("WebLink", Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
        }
        else
        {
            webPageBtn.SetWebLink(PlayerPrefs.GetString("WebLink"));
        }
    }

    //Image

    public void SetPicture(string path, bool isExternal)
    {
        if(!isExternal)
        {
            Sprite logo = Resources.Load(path, typeof(Sprite)) as Sprite;
            image.sprite = logo;
        }
        else
        {
            StartCoroutine(DownloadImg(path));
        }
    }

    IEnumerator DownloadImg(string url)
    {
        // Cleared so that Start keeps waiting while this download runs.
        hasBeenLoaded = false;
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;

        if (!String.IsNullOrEmpty(www.error))
        {
            // With a failed download and no cached image, hasBeenLoaded stays false and the
            // interstitial is not shown.
            if(PlayerPrefs.HasKey( "ImgIntersitial" ))
            {
                texture.LoadImage(System.Convert.FromBase64String(PlayerPrefs.GetString("ImgIntersitial")));
                Sprite localSprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                image.sprite = localSprite;
                usingMemory = true;
                hasBeenLoaded = true;
            }
        }
        else
        {
            www.LoadImageIntoTexture(texture);

            Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
            usingMemory = false;
            hasBeenLoaded = true;
            // Stores the image as base64 PNG so the next failed download can fall back to it.
            PlayerPrefs.SetString("ImgIntersitial", System.Convert.ToBase64String( texture.EncodeToPNG() ) );
        }
    }

    private void OnLevelLoad(Scene scene, LoadSceneMode mode)
    {
        // A new scene stops a pending show unless this flag is turned off.
        if (cancelLoadWhenChangingScene)
            cancelLoad = true;
    }

    public static void ShowCrossPromo(string gameName)
    {
        // This timestamp drives the cool-down check in Start.
        PlayerPrefs.SetString("lastTimeBannerShown", System.DateTime.Now.ToString());
        
        string eventName = "Cross Promo Show";
        Dictionary<string, object> dictparameters = new Dictionary<string, object>();
        dictparameters.Add("Game Name", gameName);
        Analytics.CustomEvent(eventName, dictparameters);
    }

    public static void ClickCrossPromo(string gameName)
    {
        string eventName = "Cross Promo Click";
        Dictionary<string, object> dictparameters = new Dictionary<string, object>();
        dictparameters.Add("Game Name", gameName);
        Analytics.CustomEvent(eventName, dictparameters);
    }
}
