/*
 * Grants currency through popup controllers that Start looks up once and caches. Each Add method
 * copies the base coin or gem record, overrides its amount and initialises the matching popup.
 */
using System.Linq;

public class PasscodeController : Singleton<PasscodeController> {
    private PopupGetCoinController pgcc;
    private PopupGetGemController pggc;
    private PopupPasscodeController ppc;

    private void Start() {
        pgcc = Singleton<PopupManager>.Instance.GetPopup("PopupGetCoin").GetComponent<PopupGetCoinController>();
        pggc = Singleton<PopupManager>.Instance.GetPopup("PopupGetGem").GetComponent<PopupGetGemController>();
        ppc = Singleton<PopupManager>.Instance.GetPopup("PopupPasscode").GetComponent<PopupPasscodeController>();
    }

    public void AddCoins(int amount) {
        Coin coin = new Coin(Singleton<DAO>.Instance.data.Items.Coin.FirstOrDefault(x => x.id == "COIN_01"))
        {coinsAmount = amount};

        pgcc.Init(coin, false, true, true);
    }

    public void AddGems(int amount) {
        Gem gem = new Gem(Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x => x.id == "GEM_01"))
        {gemsAmount = amount};
        pggc.Init(gem);
        // Unlike AddCoins, this method also credits the gems to the player directly.
        Singleton<PlayerManager>.Instance.GiveGems(gem.gemsAmount);
    }

    public void ShowPasscodeDialog() {
        // Each call flips the passcode popup between shown and hidden.
        ppc.ToggleVisibility();
    }
}
