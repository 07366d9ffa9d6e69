/*
 * Tracks hat definitions and the player's hat ownership, and applies hat changes and grants.
 * Definitions load once InitializationManager reports ready, or on first use by any getter. A hat
 * change first asks PlayerManager. Only when the hat actually switches does it spawn a player
 * entity from the hat's minigame asset and raise OnNewHatGranted. Granting shows the get-hat popup
 * or, for a duplicate with a configured reward, hands out that reward instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HatManager : Singleton<HatManager> {
    List<Hat> hats = new List<Hat>();

    public bool ready = false;

    public delegate void NewHatGranted(string hatId);
    public event NewHatGranted OnNewHatGranted;

    /// <summary>
    /// Polls once per frame until initialization finishes, so hat data is read only after it is
    /// loaded.
    /// </summary>
    private IEnumerator Start() {
        while(!InitializationManager.Instance.IsReady()) {
            yield return null;
        }
        Init();
    }

    private void Init() {
        hats = Hat.GetAllHats();
        ready = true;
    }

    public bool IsReady() {
        return ready;
    }

    public List<Hat> GetAllHats() {
        if(!IsReady()) {
            Init();
        }

        return hats;
    }    

    public Hat GetHat (string id) {
        if(!IsReady()) {
            Init();
        }

        foreach (var hat in hats) {
            if(hat.id == id) return hat;
        }

        return null;
    }

    public int GetHatIndex (string id) {
        if (!IsReady()) {
            Init();
        }

        for (int i = 0; i < hats.Count; i++) {
            if (hats[i].id == id) return i;
        }

        // -1 when no hat has the id.
        return -1;
    }

    public bool PlayerOwnsThisHat (string hatId) {
        var ownedHats = PlayerManager.Instance.GetOwnedHats();
        // Ownership is list membership; a null owned list counts as owning nothing.
        if(ownedHats != null)
            return ownedHats.IndexOf(hatId) != -1;

        return false;
    }

    public bool IsHatBuyable (string id) {
        if(PlayerOwnsThisHat(id)) {
            return false;
        }

        Hat hat = GetHat(id);
        if(hat != null) {
            // Owned hats are never buyable. Otherwise a price of zero or more, or any IAP id,
            // makes a hat buyable, so a negative price with no IAP id means it is not for sale.
            return (hat.buyPrice >= 0 || !string.IsNullOrEmpty(hat.iap));
        } else {
            return false;
        }
    }

    public bool IsHatFree (string id) {
        if(PlayerOwnsThisHat(id)) {
            return false;
        }

        Hat hat = GetHat(id);
        if(hat != null) {
            // Free means not yet owned and priced exactly zero.
            return hat.buyPrice == 0;
        } else {
            return false;
        }
    }

    public void ChangeHat(Hat hat) {
        var willBeChanged = PlayerManager.Instance.SetCurrentHat(hat.id);
        if(willBeChanged) {
            // Runs only when SetCurrentHat reports a change, so re-selecting the current hat
            // spawns nothing and raises no event.
            Entitas.Contexts.sharedInstance.game.CreateEntity().AddCreatePlayer(hat.minigameAsset);

            if(OnNewHatGranted != null) {
                OnNewHatGranted(hat.id);
            }
        }
    }

    public void GrantHat(Hat hat, bool grantHat = true) {
        // The duplicate path applies only when grantHat is true; with grantHat false the hat is
        // not granted and only the popup is shown.
        if(PlayerManager.Instance.HasHat(hat.id) && grantHat) {
            if(!string.IsNullOrEmpty(hat.rewardOnDuplicateId)) {
                // No popup on this path; the duplicate reward is handed out with the player's
                // owned-toy count by machine.
                RewardManager.Instance.TryToGiveOnDuplicateReward(hat.rewardOnDuplicateId, ToyManager.Instance.GetOwnedToysByMachineCount(null));
            } else {
                var popupGetHat = PopupManager.Instance.GetPopup("PopupGetHat");
                var popupGetHatController = popupGetHat.GetComponent<PopupGetHatController>();
                popupGetHatController.Init(hat);
                // For a duplicate with no reward, the popup is shown and the case is logged to
                // analytics.
                AnalyticsManager.Instance.HatDuplicatedNoReward(hat.id);
            }
        } else {
            if(grantHat) {
                PlayerManager.Instance.GrantHat(hat.id);
            }

            var popupGetHat = PopupManager.Instance.GetPopup("PopupGetHat");
            var popupGetHatController = popupGetHat.GetComponent<PopupGetHatController>();
            popupGetHatController.Init(hat);
        }
    }
}
