/*
 * Builds the locked-world popup for one machine. Init looks up the machine, writes the description
 * and picks the gem price, including a seasonal override. It then shows a buy button, a gotcha
 * button, or neither when the prior world is not yet playable, and displays the popup. UnlockWorld
 * recomputes the same price, opens the store if gems fall short, and otherwise spends them, tells
 * the world-select UI, marks the machine unlocked and logs analytics; it reads the machine that
 * Init stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Jalvinix.Common;

public class PopupWorldLockedController : PopupBaseController {

    #region PRIVATES
    // Inspector  
    [SerializeField]
    Text description;
    [SerializeField]
    Text buyButtonText;
    [SerializeField]
    NotEnoughCoinsTextTinting notEnoughGemsController;
    [SerializeField]
    GameObject gotchaButton;
    [SerializeField]
    GameObject buyWithGemsButton;

    // Privates  
    Machine machine;

    #endregion PRIVATES



    #region PUBLICS
    #endregion PUBLICS

    #region MEHTODS
    // Class's functions  

    public void Init(string selectedMachineId) {
        // Kept for UnlockWorld, which uses it without looking the machine up again.
        this.machine = MachineManager.Instance.GetMachine(selectedMachineId);
        string concatenatedString = string.Empty;
        concatenatedString = LocalizationManager.GetLocalizationTextStatic("unlock_with_gems_popup");
        concatenatedString = concatenatedString.Replace("<world>", LocalizationManager.Instance.GetLocalizationText(this.machine.machineName));
        this.description.text = concatenatedString;

        int gemsPrice = this.machine.gemsUnlockAmount;
        // Seasonal unlock gem price hardcoded.
        if(MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine) == 0 && (UnbiasedTime.Instance.Now().Month == 10 && UnbiasedTime.Instance.Now().Day >= 15 || UnbiasedTime.Instance.Now().Month == 11 && UnbiasedTime.Instance.Now().Day <= 15) ||
            MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine) == 1 && UnbiasedTime.Instance.Now().Month == 2) {
            // Reached, since && binds before ||, for the machine at index 0 from 15 October
            // through 15 November, or for the machine at index 1 during February; the discount
            // text then shows 30 against the normal price.
            gemsPrice = 30;

            concatenatedString = string.Empty;
            concatenatedString = LocalizationManager.GetLocalizationTextStatic("unlock_with_gems_discount");
            concatenatedString = concatenatedString.Replace("<world>", LocalizationManager.Instance.GetLocalizationText(this.machine.machineName));
            concatenatedString = concatenatedString.Replace("<XX>", "30");
            concatenatedString = concatenatedString.Replace("<YY>", this.machine.gemsUnlockAmount.ToString());
            this.description.text = concatenatedString;
        }

        // A negative price marks a world that is not bought with gems, so the gotcha button
        // replaces the buy button.
        if(gemsPrice < 0) {
            this.gotchaButton.SetActive(true);
            this.buyWithGemsButton.SetActive(false);
        }

        concatenatedString = string.Empty;
        // From the third machine on, a world whose predecessor is not playable cannot be unlocked
        // here: both buttons hide and the text names the prior world, so machine index 3 checks
        // index 2. Machines 0 and 1 skip this check.
        if(MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine) > 1 && !MachineManager.Instance.IsMachinePlayable(MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine) - 1)) {
            this.gotchaButton.SetActive(false);
            this.buyWithGemsButton.SetActive(false);

            concatenatedString = LocalizationManager.GetLocalizationTextStatic("cannot_unlock_world");
            concatenatedString = concatenatedString.Replace("<world>", LocalizationManager.Instance.GetLocalizationText(this.machine.machineName));
            int indexOfMachine = MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine);
            concatenatedString = concatenatedString.Replace("<prior world>", LocalizationManager.Instance.GetLocalizationText(MachineManager.Instance.GetAllMachines(false)[indexOfMachine - 1].machineName));
            this.description.text = concatenatedString;
        } else if(gemsPrice >= 0) {
            this.gotchaButton.SetActive(false);
            this.buyWithGemsButton.SetActive(true);
        }

        // The buy label and the not-enough-gems tint are set whenever the price is non-negative,
        // even when the buttons were hidden above.
        if(gemsPrice >= 0) {
            this.buyButtonText.text = string.Format(LocalizationManager.GetLocalizationTextStatic("popup_world_locked_button_buy_gem_cost"), gemsPrice.ToString());

            if(this.notEnoughGemsController != null) {
                this.notEnoughGemsController.currencyToCheck = Currencies.GEM;
                this.notEnoughGemsController.requiredCoins = gemsPrice;
            }

        }

        this.ShowPopup();
    }

    public void UnlockWorld() {
        // Must match the price logic in Init, or the label and the amount charged would differ.
        int gemsPrice = this.machine.gemsUnlockAmount;
        // Seasonal unlock gem price hardcoded.
        if(MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine) == 0 && 
            (UnbiasedTime.Instance.Now().Month == 10 && UnbiasedTime.Instance.Now().Day >= 15 || 
            UnbiasedTime.Instance.Now().Month == 11 && UnbiasedTime.Instance.Now().Day <= 15) ||
            MachineManager.Instance.GetAllMachines(false).IndexOf(this.machine) == 1 && UnbiasedTime.Instance.Now().Month == 2) {
            gemsPrice = 30;
        }

        // If the player is short of gems, the store opens and this popup stays up.
        if(!PlayerManager.Instance.HasEnoughCurrency(Currencies.GEM.ToString(), gemsPrice)) {
            Util.OpenStoreIfNotVisible();
        } else {
            bool spentCurrency = PlayerManager.Instance.SpendGems(gemsPrice);

            // The unlock steps run only if SpendGems reports success; otherwise nothing changes
            // and the popup stays open.
            if(spentCurrency) {
                // The world-select UI is found by the scene path CanvasBottom/WorldSelectUI and
                // must exist there.
                GameObject.Find("CanvasBottom/WorldSelectUI").GetComponent<WorldSelectMachineController>().OnUnlockButtonPressed(true);
                PlayerManager.Instance.MarkUnlockedMachine(this.machine.id);
                AnalyticsManager.Instance.ReportWorldUnlockedWithGems(this.machine.id, gemsPrice);
                this.HidePopup();
            }
        }
    }

    #endregion MEHTODS
}
