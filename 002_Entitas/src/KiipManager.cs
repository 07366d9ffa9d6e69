/*
 * Connects Kiip's static events to the game. SetKiip stores the instance and subscribes the
 * handlers, and OnDisable removes the same set. Every show event (modal, poptart, video) blocks
 * the UI and every dismiss or video-finished event unblocks it, while a content event grants gems
 * and shows the gem popup.
 */
using System.Linq;
using UnityEngine;

public class KiipManager : Singleton<KiipManager>
{
    private bool ready;

    private Kiip kiip;

    public KiipManager()
    {
    }

    public void SetKiip(Kiip kiip)
    {
        this.kiip = kiip;
        // The events are static, so handlers stay attached until OnDisable runs, and each call to
        // SetKiip adds every handler once more.
        Kiip.onShowModalEvent += Kiip_onShowModalEvent;
        Kiip.onDismissModalEvent += Kiip_onDismissModalEvent;
        Kiip.onContentEvent += Kiip_onContentEvent;
        Kiip.onShowPoptartEvent += Kiip_onShowModalEvent;
        Kiip.onDismissPoptartEvent += Kiip_onDismissModalEvent;
        Kiip.onVideoShowEvent += Kiip_onShowModalEvent;
        Kiip.onVideoFinishedEvent += Kiip_onDismissModalEvent;
        Kiip.onVideoDismissEvent += Kiip_onDismissModalEvent;
    }

    private void OnDisable()
    {
        Kiip.onShowModalEvent -= Kiip_onShowModalEvent;
        Kiip.onDismissModalEvent -= Kiip_onDismissModalEvent;
        Kiip.onContentEvent -= Kiip_onContentEvent;
        Kiip.onShowPoptartEvent -= Kiip_onShowModalEvent;
        Kiip.onDismissPoptartEvent -= Kiip_onDismissModalEvent;
        Kiip.onVideoShowEvent -= Kiip_onShowModalEvent;
        Kiip.onVideoFinishedEvent -= Kiip_onDismissModalEvent;
        Kiip.onVideoDismissEvent -= Kiip_onDismissModalEvent;
    }

    private void Kiip_onContentEvent(Kiip.Content obj)
    {
        // The GEM_01 item definition serves as the template, and its amount is then set to the
        // quantity Kiip reports.
        Gem _gem = new Gem(Singleton<DAO>.Instance.data.Items.Gem.FirstOrDefault(x=>x.id == "GEM_01"));
        PopupGetGemController popupGetGemController = PopupManager.Instance.GetPopup("PopupGetGem").GetComponent<PopupGetGemController>();

        _gem.gemsAmount = obj.quantity;
        // The popup is initialised with the gem before the gems are granted; the three true flags
        // are passed to GiveGems as they stand.
        popupGetGemController.Init(_gem);
        Singleton<PlayerManager>.Instance.GiveGems(_gem.gemsAmount, true, true, true);
    }

    private void Kiip_onDismissModalEvent()
    {
        // The frame rate is set to 60 on both show and dismiss events.
        Application.targetFrameRate = 60;
        Util.UnBlockUI();
    }

    private void Kiip_onShowModalEvent()
    {
        Application.targetFrameRate = 60;
        Util.BlockUI();
    }

    public void Moment()
    {
    }
}
