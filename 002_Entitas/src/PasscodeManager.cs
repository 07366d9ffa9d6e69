/*
 * Redeems passcodes that the player enters. CheckPasscode trims the input and runs a matching
 * local special code first; otherwise it asks a server, and it reports the outcome through the
 * callback as a PasscodeStatus. A server success is deserialized into SuccessCodeResponse, and
 * GiveRewards grants each entry through popups, PlayerManager, HatManager or CollectEggController.
 * Start waits for InitializationManager and caches the coin and gem popup controllers that
 * GiveRewards, AddCoins and AddGems use.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using Newtonsoft.Json;

public class PasscodeManager : Singleton<PasscodeManager> {
    public string codesUri;
    [HideInInspector]
	public PopupGetCoinController pugcc;
    public PopupGetGemController puggc;

    IEnumerator Start () {
        while(!Singleton<InitializationManager>.Instance.IsReady()){
            yield return null;
        }

        pugcc = Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>();
        puggc = Singleton<PopupManager>.Instance.GetPopup("PopupGetGem").GetComponent<PopupGetGemController>();
    }

    /// <summary>
    /// Null or empty input gives INVALID. A local special code gives VALID_SHOW_SPECIAL without any
    /// network call or analytics event. No connection gives NOTCONNECTED. Otherwise, the result
    /// arrives later from the web request callback.
    /// </summary>
    public void CheckPasscode(string passcode, Action<PasscodeStatus> callback){

        if(string.IsNullOrEmpty(passcode)){
            callback(PasscodeStatus.INVALID);
            return;
        }

        passcode = passcode.Trim();

        // Matching runs on the trimmed string, so surrounding spaces do not stop a special code.
        if(TryRunSpecialPasscode(passcode)){
            callback(PasscodeStatus.VALID_SHOW_SPECIAL);    
            return;    
        }

        if(string.IsNullOrEmpty(codesUri)){
            // The URI is resolved once from the route entry named CODE and kept in the field. The
            // format string receives the game name, the player id and the passcode as its first
            // three arguments.
            codesUri = Singleton<DAO>.Instance.data.Parameters.Route.FirstOrDefault(x => x.route == "CODE").uri;
        }

        Singleton<AnalyticsManager>.Instance.PasscodeEntered(passcode);

        if(Singleton<InitializationManager>.Instance.CheckInternetConnection(false)){
            string uri = string.Format(codesUri, AppConfig.GameName, Singleton<PlayerManager>.Instance.GetPlayerId(), passcode);
            Singleton<Bow3WebClient>.Instance.GetResource(uri, (WWW res) => {
                // Any exception inside this block, including one from deserializing the response
                // or granting rewards, reports UNKNOWN to the callback.
                try{
                    if(Bow3WebClient.IsResponseValid(res.text)){
                        SuccessCodeResponse scr = JsonConvert.DeserializeObject<SuccessCodeResponse>(res.text);    
                        GiveRewards(scr);
                        // The code is recorded as used only after its rewards have been granted.
                        Singleton<PlayerManager>.Instance.AddUsedPasscode(passcode);
                        callback(PasscodeStatus.VALID);
                    }else{
                        callback(PasscodeStatus.INVALID);
                    }
                }catch{
                    callback(PasscodeStatus.UNKNOWN);
                }
            });
        }else{
            callback(PasscodeStatus.NOTCONNECTED);
        }
    }


    public void AddCoins(int amount){
        Coin coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_01")){
            coinsAmount = amount
        };
        pugcc.Init(coin, false, true, true, true);
    }

    /// <summary>
    /// Unlike AddCoins, this also credits the gems through PlayerManager, not only through the
    /// popup.
    /// </summary>
    public void AddGems(int amount){
        Gem gem = new Gem(Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == "GEM_01")){
            gemsAmount = amount
        };
        puggc.Init(gem);
        Singleton<PlayerManager>.Instance.GiveGems(gem.gemsAmount);
    }

    /// <summary>
    /// Keys are matched in lowercase, but hat and toy ids are looked up with the original key. A
    /// key that matches nothing else is granted as in-game currency under its lowercased name.
    /// Example: {"Coin": 50, "HAT_03": 1} shows the coin popup with 50 and then grants hat HAT_03.
    /// </summary>
    void GiveRewards(SuccessCodeResponse scr){
        foreach (KeyValuePair<string, int> kvp in scr.response) {
            string key = kvp.Key.ToLower();
            Debug.Log(key + " *** " + kvp.Key + " *** " + kvp.Value);
            if(key=="coin"){
                Coin coin = Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_REWARD_01");
                // The amount is written onto the shared DAO coin record for the popup and set back
                // to 1 afterwards; the gem branch does the same.
                coin.coinsAmount = kvp.Value;
                pugcc.Init(coin, false, true, true, true);
                //restore prefab to its former format
                coin.coinsAmount=1;
            }else if(key=="gem"){
                Gem gem = Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == "GEM_01");
                gem.gemsAmount = kvp.Value;
                puggc.Init(gem);
                Singleton<PlayerManager>.Instance.GiveGems(gem.gemsAmount);
                //restore prefab to its former format
                gem.gemsAmount=1;
            }else if(key.StartsWith("hat")){
                Hat hat = Singleton<DAO>.Instance.data.Items.Hat.FirstOrDefault(x => x.id == kvp.Key);
                Singleton<HatManager>.Instance.GrantHat(hat);
            }else if(key.StartsWith("toy")){
                Toy toy = Singleton<DAO>.Instance.data.Items.Toy.FirstOrDefault(x => x.id == kvp.Key);
                Singleton<PopupManager>.Instance.GetPopup("PopupCollectEgg").GetComponent<CollectEggController>().GrantEggReward(toy, null, true, false, false);
            }else{
                Singleton<PlayerManager>.Instance.GiveInGameCurrency(key, kvp.Value);
                Singleton<PopupManager>.Instance.GetPopup("PopupGetInGameCurrency").GetComponent<PopupGetInGameCurrencyPopupController>().Init(kvp.Key, kvp.Value);
            }
        }
    }

    /// <summary>
    /// Returns true when the passcode was handled locally. Branches are tried in order and the
    /// first match wins, and the Contains checks match their tag anywhere in the string. A suffix
    /// that int.Parse cannot read throws FormatException, which is raised outside CheckPasscode's
    /// try block.
    /// </summary>
    public bool TryRunSpecialPasscode(string passcode){
        if(passcode=="DOABARRELROLL"){
            Camera cam = Camera.main;
            Sequence mySequence = DOTween.Sequence();
            mySequence.SetLoops(1);
            // Zooms the orthographic size to 3 over 0.35 s, spins the camera 360 degrees around z
            // over 1 s, with FastBeyond360 letting the rotation run past 360, and then sets the
            // size to 5.
            Tweener increaseOrtographicSizeTween = cam.DOOrthoSize(3, 0.35f);
            Tweener barrelRollTween = cam.transform.DOLocalRotate(new Vector3(0,0,360), 1, RotateMode.FastBeyond360);
            Tweener restoreOrtographicSizeTween = cam.DOOrthoSize(5, 0.35f);
            mySequence.Append(increaseOrtographicSizeTween);
            mySequence.Append(barrelRollTween);
            mySequence.Append(restoreOrtographicSizeTween);
            mySequence.Play();
            return true;
        }else if(passcode=="NoText"){
            // Toggles the NoText preference; only turning it on re-applies the current language.
            if(PlayerPrefs.HasKey("NoText")){
                PlayerPrefs.DeleteKey("NoText");
            }else{
                PlayerPrefs.SetInt("NoText", 1);
                Singleton<LocalizationManager>.Instance.ChangeLanguage(Singleton<LocalizationManager>.Instance.GetCurrentLanguage());
            }
            return true;
        }else if(passcode=="KIIPTEST"){
            Kiip.saveMoment("KiipTest");
            return true;
        }else if(passcode=="ClaimChecklistCheat"){
            PopupDailyTaskController PopupChecklist=(PopupDailyTaskController)FindObjectOfType(typeof(PopupDailyTaskController));
            PopupChecklist.ClaimChecklistCheat();
            return true;
        }else if(passcode=="DeleteAllData"){
            Singleton<PlayerManager>.Instance.DeleteDataAndQuit();
            return true;
        }else if(passcode.Contains("IWantToyID:")){
            // Example: "IWantToyID:7" parses 7 and pads it to TOY_007.
            Toy toy = Singleton<DAO>.Instance.data.Items.Toy.FirstOrDefault(x => x.id == ("TOY_" + int.Parse(passcode.Replace("IWantToyID:", string.Empty)).ToString("000")));
            Singleton<PopupManager>.Instance.GetPopup("PopupCollectEgg").GetComponent<CollectEggController>().GrantEggReward(toy, null, true, false, false);
            return true;            
        }else if(passcode.Contains("GrantMultipleToys:")){
            // Example: "GrantMultipleToys:10x5" splits on 'x' into start 10 and count 5, with the
            // count clamped to 0..150. It grants TOY_010 to TOY_014, then shows the popup for
            // TOY_015, the id at start + count.
            string[] grantMultipleToys = passcode.Replace("GrantMultipleToys:", string.Empty).Split(new char[]{'x'});
            int totalToys = Mathf.Clamp(int.Parse(grantMultipleToys[1]), 0, 150);
            int startingToy = Mathf.Clamp(int.Parse(grantMultipleToys[0]), 0, 1000000);
            for(int i=0; i<totalToys; i++){
                Singleton<PlayerManager>.Instance.GrantItem("TOY_"+ (startingToy + i).ToString("000"));
            }
            Toy displayToy = Singleton<DAO>.Instance.data.Items.Toy.FirstOrDefault(x => x.id == ("TOY_" + (startingToy + totalToys).ToString("000")));
            Singleton<PopupManager>.Instance.GetPopup("PopupCollectEgg").GetComponent<CollectEggController>().GrantEggReward(displayToy, null, true, false, false);
            return true;
        }else if(passcode.Contains("IWantHatID:")){
            // The suffix is used verbatim, so "IWantHatID:05" looks up HAT_05.
            Hat hat = Singleton<DAO>.Instance.data.Items.Hat.FirstOrDefault(x => x.id == ("HAT_" + passcode.Replace("IWantHatID:", string.Empty)));
            Singleton<HatManager>.Instance.GrantHat(hat);
            return true;  
        }else if(passcode=="GimmePuzzleNow"){
            Singleton<PlayerManager>.Instance.GrantNewPuzzlePiece(null);
            Singleton<PopupManager>.Instance.GetPopup("PopupGetPuzzle").GetComponent<PopupGetPuzzleController>().Init(1);
            return true;
        }else if (passcode.Contains("GimmePuzzleMID:"))
        {
            // Example: "GimmePuzzleMID:3" stores MACHINE_0003 under LastPuzzleMachine before the
            // piece is granted.
            string machineId = "MACHINE_" +int.Parse(passcode.Replace("GimmePuzzleMID:", string.Empty)).ToString("0000");
            PlayerPrefs.SetString("LastPuzzleMachine",machineId);
            Singleton<PlayerManager>.Instance.GrantNewPuzzlePiece(null);
            Singleton<PopupManager>.Instance.GetPopup("PopupGetPuzzle").GetComponent<PopupGetPuzzleController>().Init(1);
            return true;

        }else if(passcode =="ReSetCheckList"){
             Singleton<PlayerManager>.Instance.ResetDailyTasks();
             return true;
        }else if(passcode == "ShowRateMe"){
            Singleton<PopupManager>.Instance.GetPopup("PopupFun").GetComponent<PopupFunController>().ToggleVisibility();
            return true;
        }else if(passcode.Contains("GoToWoRlD:")){
            // "D4" pads the same way as "0000" above, so "GoToWoRlD:12" selects MACHINE_0012
            // before loading MainScene.
            Singleton<PlayerManager>.Instance.SetCurrentMachine("MACHINE_" + int.Parse(passcode.Replace("GoToWoRlD:", string.Empty)).ToString("D4"));
             Singleton<TransitionSceneManager>.Instance.DoTransitionToScene("MainScene");
            return true;
        }

        return false;
    }

}
