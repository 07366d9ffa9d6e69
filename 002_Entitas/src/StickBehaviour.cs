/*
 * Drives the on-screen lever and the tutorial arrow next to it. Start creates an input entity that
 * listens for touch moved, stationary and ended events and stores the lever's pivot as viewport x
 * 0.61. A pointer down on the lever sets its stick-used flag, touch updates then tilt the lever
 * toward the touch side, and touch end clears the flag and springs the lever upright. Once
 * initialization is ready, the grab button stays hidden until the tutorial is done, and the arrow
 * shows only at the MOVE_STICK step.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;

public class StickBehaviour : MonoBehaviour, ITouchMovedListener, IPointerDownHandler, ITouchEndedListener, ITouchStationaryListener
{
    [SerializeField]
    private Transform _stick;

    private Entity stickEntity;

    private float maxRotationAngle = 20.0f;

    [SerializeField]
    private GameObject Button;

    [SerializeField]
    private GameObject tutorialArrowContainer;

    private bool leverMovedEventSent;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        stickEntity = Contexts.sharedInstance.input.CreateEntity()
            .AddTouchEndedListener(this)
            .AddTouchMovedListener(this)
            .AddTouchStationaryListener(this)
            .AddViewportPosition(new Vector3(0.61f, 0.0f, 0.0f));

        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }

        if (!PlayerManager.Instance.IsTutorialDone())
        {
            Button.SetActive(false);
        }
        else
        {
            Button.SetActive(true);
        }

        ShowArrow(PlayerManager.Instance.GetTutorialStep() == (int)GameTutorial.MOVE_STICK);


    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (!stickEntity.isStickUsed)
        {
            stickEntity.isStickUsed = true;
        }
    }

    void ITouchEndedListener.TouchEnded()
    {
        stickEntity.isStickUsed = false;
        _stick.DOComplete();
        _stick.DORotate(new Vector3(0.0f, 0.0f, 0), 0.2f).SetEase(Ease.OutBack);
    }

    void ITouchMovedListener.TouchMoved()
    {
        if (!Contexts.sharedInstance.input.isStickUsed)
        {
            return;
        }
        UpdateStick();
    }

    void ITouchStationaryListener.TouchStationary()
    {
        if (!Contexts.sharedInstance.input.isStickUsed)
        {
            return;
        }
        UpdateStick();
    }

    private void UpdateStick() {
        Vector3 viewportPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        float rotation;
        // Only the side matters: a pointer at viewport x 0.3 is left of 0.61 and tilts +20
        // degrees, and one at 0.8 tilts -20; there is no angle in between.
        if (viewportPosition.x < stickEntity.viewportPosition.value.x)
        {
            rotation = maxRotationAngle;
        }
        else
        {
            rotation = maxRotationAngle * -1.0f;
        }
         
        _stick.DORotate(new Vector3(0.0f, 0.0f, rotation), 0.3f).SetEase(Ease.OutBack);
        // At MOVE_STICK the first tilt shows the arrow, reveals the grab button and advances the
        // step; leverMovedEventSent limits the analytics event to a single send.
        if (PlayerManager.Instance.GetTutorialStep() == (int)GameTutorial.MOVE_STICK)
        {
            this.ShowArrow(true);
            Button.SetActive(true);
            PlayerManager.Instance.AdvanceTutorialStep();

            if (PlayerManager.Instance.GetTutorialStep() == (int)GameTutorial.PRESS_GRAB && !this.leverMovedEventSent)
            {
                AnalyticsManager.Instance.TutorialSteps("TUTORIAL_LEVER_MOVED");
                leverMovedEventSent = true;
            }
        } else {
            this.ShowArrow(false);
        }
    }

    public void ShowArrow(bool show)
    {
        Vector3 scale = show ? Vector3.one : Vector3.zero;
        // The active state is applied only when the 0.25 s scale tween completes, so a hidden
        // arrow shrinks before it is deactivated.
        tutorialArrowContainer.transform.DOScale(scale, 0.25f).SetEase(Ease.InBack).OnComplete(() =>
        {
            tutorialArrowContainer.SetActive(show);
        });
    }
}
