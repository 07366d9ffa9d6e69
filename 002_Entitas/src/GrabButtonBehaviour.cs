/*
 * Animates and voices the grab button and turns presses into GrabButtonPressed input entities.
 * Start creates a separate game entity that holds this component as its falling and moving phase
 * listener, so the button shows Pressed while the claw falls and Normal while it moves. Pointer
 * presses also advance the tutorial at its two grab steps.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GrabButtonBehaviour : MonoBehaviour, IPointerDownHandler, IFallingPhaseListener, IMovingPhaseListener
{
    [SerializeField]
    private Animator _animator;

    private GameObject PopupChargeCoinsPerPlay;
    private PopupChargeCoinsPerPlayController pcpc;
    private GameObject currencies;

    private System.Random rnd;

    private List<string> clawbertSounds;

    public GrabButtonBehaviour()
    {
        rnd = new System.Random();
        clawbertSounds = new List<string>() { "Wooh_01", "Wooh_02", "Wooh_03", "Wooh_04" };
    }

    #region Falling Phase

    public void FallingPhase()
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlaySfx("ButtonMachine");
            // Next has an exclusive upper bound, so it picks one of the four clips, index 0 to 3.
            AudioManager.Instance.PlaySfx(clawbertSounds[(rnd.Next(0, clawbertSounds.Count))]);
        }

        _animator.Play("Pressed");
    }

    #endregion

    #region Moving Phase

    public void MovingPhase()
    {
        _animator.Play("Normal");
    }

    #endregion

    void Awake()
    {
        _animator = gameObject.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        Contexts.sharedInstance.game.CreateEntity().AddFallingPhaseListener(this).AddMovingPhaseListener(this);
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (!PlayerManager.Instance.IsTutorialDone())
        {
            if (PlayerManager.Instance.GetTutorialStep() == (int)GameTutorial.PRESS_GRAB)
            {
                AnalyticsManager.Instance.TutorialSteps("TUTORIAL_GRAB_BUTTON_PRESSED");
                PlayerManager.Instance.AdvanceTutorialStep();
            }
            // The step is read again after the first check, so if advancing from PRESS_GRAB lands
            // on PRESS_GRAB_SECOND_EGG, one press advances the tutorial twice.
            if (PlayerManager.Instance.GetTutorialStep() == (int)GameTutorial.PRESS_GRAB_SECOND_EGG)
            {
                PlayerManager.Instance.AdvanceTutorialStep();     
                AnalyticsManager.Instance.TutorialSteps("TUTORIAL_GRAB_BUTTON_SECOND_EGG_PRESSED");
            }


        }
        Contexts.sharedInstance.input.CreateEntity().IsGrabButtonPressed(true);
    }

    public void StartMinigame()
    {
        // Sends the same input signal as a pointer press, without the tutorial handling.
        Contexts.sharedInstance.input.CreateEntity().IsGrabButtonPressed(true);
    }

}
