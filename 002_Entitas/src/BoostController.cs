/*
 * Drives one boost button on the egg-hatching popup. SetEggInstance picks a Boost tier from how
 * many toys of the egg's machine the player has collected. OnClick hands that Boost and this
 * button to the boost popup, and ButtonActive(true) buys the boost for the slot held by psuehc.sbc
 * and plays its effects a frame later. A free-boost counter follows the player's currency and is
 * refreshed on every currency change. Init fetches the two popups lazily, and every entry point
 * calls it because Unity may run OnEnable before Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BoostController : MonoBehaviour
{
    [SerializeField]
    private GameObject AmountOfFreeBoosts;

    [SerializeField]
    private Text AmountOfFreeBoostsText;

    [SerializeField]
    private Animator boostsAnimator;

    public enum BoostCurrencies
    {
        boost_speedup,
        boost_doublereward,
        boost_guaranteedtoy

    }

    /// <summary>
    /// Each name is used through ToString, so it must match the Boost ids in the DAO data, the ids
    /// given to IsboostApplied and the case labels in ApplyEffects.
    /// </summary>
    public enum BoostEnum
    {
        SPEEDUP,
        DOUBLEREWARD,
        GUARANTEEDTOY,
        
    }

    public BoostEnum boostName;

    public BoostCurrencies currencyAccepted;
    
    private PopupSpeedUpEggHatchingController psuehc;

    private PopupBoostSystemController pbsc;

    [SerializeField]
    private Animator anim;

    [SerializeField]
    private Image backgroundAmount;

    [SerializeField]
    private GameObject enabledGO, disabled;

    [SerializeField]
    private GameObject eggContainer;

    [SerializeField]
    private GameObject DisabledButtonGO;

    private Boost boost;

    private EggInstance eggInstance;

    [SerializeField]
    private string _sfxName;

    private bool init;

    /// <summary>
    /// Must run before OnEnable or OnClick use boost, because CheckIfEnabled reads boost.id and
    /// throws while boost is still null.
    /// </summary>
    public void SetEggInstance(EggInstance _eggInstance)
    {
        eggInstance = _eggInstance;
        UpdateBoostInfo(boostName.ToString(), ContentData.GetMachineForContent(eggInstance.eggDefinition.id).id);
    }

    private void UpdateBoostInfo(string _boostName, string _machineId)
    {
        // The tier depends on the collected toy count for that machine, so the same boost name can
        // resolve to a different Boost as the collection grows.
        boost = Boost.GetBoostPerAmountOfToys(_boostName, Singleton<PlayerManager>.Instance.GetcollectedToys(_machineId).Count);
        
    }

    private void Init()
    {
        if (!init)
        {
            anim = gameObject.GetComponent<Animator>();
            pbsc = Singleton<PopupManager>.Instance.GetPopup("PopupBoostSystem").GetComponent<PopupBoostSystemController>();
            psuehc = Singleton<PopupManager>.Instance.GetPopup("PopupSpeedUpEggHatching").GetComponent<PopupSpeedUpEggHatchingController>();

            init = true;
        }
    }

    // Use this for initialization
    public void Start()
    {
        Init();
        Singleton<PlayerManager>.Instance.OnChangeInGameCurrency += OnChangeInGameCurrency;
        CheckAnimation();
    }

    void OnChangeInGameCurrency(string currencyName, int oldAmount, int newAmount)
    {
        CheckAmountOfFreeBoosts();
    }

     void OnDestroy()
    {
        // PlayerManager may already be gone during shutdown, so the handler is removed only while
        // the singleton still exists.
        if(Singleton<PlayerManager>.Instance!=null)
        Singleton<PlayerManager>.Instance.OnChangeInGameCurrency -= OnChangeInGameCurrency;
    }


    public void OnClick()
    {
        Init();
        pbsc.Init(boost, this);
    }

    public void ButtonActive(bool active, bool activationOnEnabled = true)
    {
        Init();
        // Nothing is bought or replayed when the slot already carries this boost.
        if (active && !Singleton<PlayerManager>.Instance.IsboostApplied(psuehc.sbc, boostName.ToString()))
        {
            // Aplica la aceleración en caso de tenerla seleccionada
            if(boostName.ToString()==BoostEnum.SPEEDUP.ToString())
                psuehc.Applyboost(boost);

            Singleton<PlayerManager>.Instance.BuyBoostForSlot(psuehc.sbc.slotIndex, boost);
            StartCoroutine(ApplyEffects());
        }

        if(activationOnEnabled)
            CheckAmountOfFreeBoosts();

        if (anim == null)
            anim = gameObject.GetComponent<Animator>();

        CheckAnimation();

        // An active boost leaves the button non-interactable, and CheckAmountOfFreeBoosts reads
        // that to decide whether a zero counter is hidden.
        this.GetComponent<Button>().interactable = !active;

        AmountOfFreeBoosts.SetActive(true);

        if (Singleton<PlayerManager>.Instance.GetInGameCurrencyAmount(boost.currencyName) <= 0 && !active)
        {
            AmountOfFreeBoosts.SetActive(false);
        }

        // This last call sets the counter's visibility again, so its rule is what stays on screen:
        // hide only at zero on a non-interactable button.
        CheckAmountOfFreeBoosts();
    }

    IEnumerator ApplyEffects()
    {
        yield return null;
        Singleton<AudioManager>.Instance.PlaySfx(_sfxName);
        EggBoostersBehaviour egg = eggContainer.GetComponentInChildren<EggBoostersBehaviour>();

        // Rebind resets boostsAnimator so the chosen clip starts from its first frame, even if
        // another booster clip was still playing.
        boostsAnimator.Rebind();

        switch (boostName.ToString())
        {
            case "SPEEDUP":
                boostsAnimator.Play("booster_speedup");
                egg.AccelerateEgg();
                break;

            case "DOUBLEREWARD":
                boostsAnimator.Play("booster_doubleReward");
                egg._animator.Play("eggSizeIncrement");
                break;

            case "GUARANTEEDTOY":
                boostsAnimator.Play("guaranteeToy");
                egg.ActivateCrown();
                break;
        }
    }

    public void OnEnable()
    {
        Init();

        if (CheckIfEnabled())
        {
            CheckAmountOfFreeBoosts();
            CheckAnimation();
            CheckIfToysAreAvailable();
        }

        boostsAnimator.Play("boostersIdle");
        
    }

    private void CheckAmountOfFreeBoosts()
    {
        Init();

        // This local Boost is the definition matched by id in DAO data, not the tiered field, and
        // only its currencyName is used. When no definition matches, the counter stays visible
        // with its old text.
        Boost boost = Singleton<DAO>.Instance.data.Minigame.Boost.FirstOrDefault(x => x.id == boostName.ToString());
        AmountOfFreeBoosts.SetActive(true);
        if (boost!=null)
        {
            int amount = Singleton<PlayerManager>.Instance.GetInGameCurrencyAmount(boost.currencyName);
            String text = amount.ToString();

            backgroundAmount.color = Jalvinix.Common.Utils.GetColor(185, 242, 160);
            // With 3 boosts in stock the text reads 3. At 0 it reads + on the other background
            // colour, and the counter is hidden if the button is non-interactable.
            if (amount == 0)
            {
                backgroundAmount.color = Jalvinix.Common.Utils.GetColor(94, 234, 226);
                text = "+";
                if (!this.gameObject.GetComponent<Button>().interactable)
                {
                    AmountOfFreeBoosts.SetActive(false);
                }
            }
            AmountOfFreeBoostsText.text = text;
        }
    }

    private void CheckAnimation()
    {
        Init();
        anim.enabled = Singleton<PlayerManager>.Instance.IsboostApplied(psuehc.sbc, boostName.ToString());
    }

    private void CheckIfToysAreAvailable()
    {
        Init();
        String machineId = ContentData.GetMachineForContent(Singleton<PlayerManager>.Instance.GetSlotContent(psuehc.sbc.slotIndex).element).id;

        // A guaranteed-toy boost is blocked once the player owns at least as many toys of the
        // slot's machine as the machine offers, for example 12 owned of 12. The locked-look object
        // then replaces both normal views.
        if (Toy.GetAllToysThatAppearInMachine(machineId).Count <= Singleton<ToyManager>.Instance.GetOwnedToysThatAppearInTheMachine(machineId) && boostName == BoostEnum.GUARANTEEDTOY)
        {
           this.GetComponent<Button>().enabled = false;
            DisabledButtonGO.SetActive(true);
            enabledGO.SetActive(false);
            disabled.SetActive(false);
        }
        else
        {

        }
    }

    private bool CheckIfEnabled()
    {
        // Starts from the locked look and switches to the enabled look only when PlayerManager
        // reports boost.id unlocked. A locked boost also loses interactability.
        enabledGO.SetActive(false);
        disabled.SetActive(true);
        if(Singleton<PlayerManager>.Instance.IsUnlocked(boost.id))
        {
            enabledGO.SetActive(true);
            disabled.SetActive(false);
            return true;
        }

       
        
        this.gameObject.GetComponent<Button>().interactable = false;

        return false;
    }
}
