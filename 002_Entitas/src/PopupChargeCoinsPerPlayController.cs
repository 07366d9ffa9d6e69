/*
 * Charges the configured coins per game before starting the grab minigame. Start reads the price
 * after initialization, and AcceptChargeButton spends it, starts the game and closes the popup.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupChargeCoinsPerPlayController : PopupBaseController {
    [SerializeField] private Text ChargeCoinsAmount;
    private int coinsPerGame;

    [SerializeField] private GrabButtonBehaviour gbb;

    private IEnumerator Start() {
        while (!Singleton<InitializationManager>.Instance.IsReady()) {
            yield return null;
        }

        coinsPerGame = int.Parse(Singleton<DAO>.Instance.data.Parameters.Config.FirstOrDefault(x => x.key == "coins_per_game").value);
        ChargeCoinsAmount.text = coinsPerGame.ToString();
    }

    public void AcceptChargeButton() {
        // With too few coins, nothing happens and the popup stays open.
        if (Singleton<PlayerManager>.Instance.GetCoins() >= coinsPerGame) {
            Singleton<PlayerManager>.Instance.SpendCoins(coinsPerGame);
            gbb.StartMinigame();
            ToggleVisibility();
        }
    }
}
