/*
 * Animates the character view. GoToMachine enables its animator, shows the small container, and
 * after 0.79 s calls the callback passed to Init. ShowClawbert moves the view either to the fixed
 * position (0, 6.5, 0) or back to the position recorded in Init. isAnimating lets other code see
 * whether one of these moves is still under way.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldClawbertController : MonoBehaviour {

    [SerializeField]
    private GameObject currentClawbertView;
    [SerializeField]
    private Animator currentClawbertAnimator;

    [SerializeField]
    private GameObject tinyClawbertContainer;

    [HideInInspector]
    public bool isAnimating = false;

    private bool goingToMachine = false;
    private System.Action onGoingToMachine;
    /// <summary>
    /// Nullable so that the first Init records the starting position and later Init calls keep it,
    /// even if the view has since moved.
    /// </summary>
    private Vector3? originalCurrentClawbertPosition;

    public void Init(System.Action onGoingToMachine) {
        this.onGoingToMachine = onGoingToMachine;
        if (originalCurrentClawbertPosition == null) {
            originalCurrentClawbertPosition = currentClawbertView.transform.position;
        }
    }

    /// <summary>
    /// goingToMachine is only ever set to true in this class, so the enter sequence runs at most
    /// once per component.
    /// </summary>
    public void GoToMachine() {
        if (goingToMachine) {
            return;
        }
        goingToMachine = true;
        isAnimating = true;
        StartCoroutine(this.ClawbertEnterMachine());
    }

    public void PlayClawbertGoingUpAnimation() {
        isAnimating = true;
        currentClawbertView.transform.DOMove(new Vector3(0, 6.5f, 0), 0.39f).OnComplete(() => {
            isAnimating = false;
        });
    }

    /// <summary>
    /// Needs Init to have run first, because otherwise originalCurrentClawbertPosition.Value
    /// throws.
    /// </summary>
    public void SetClawbertAtNormalStance() {
        currentClawbertView.transform.DOMove(originalCurrentClawbertPosition.Value, 0.19f).OnComplete(() => {
            isAnimating = false;
        });
    }

    IEnumerator ClawbertEnterMachine() {
        currentClawbertAnimator.enabled = true;
        if (tinyClawbertContainer != null) {
            tinyClawbertContainer.SetActive(true);
        }
        yield return new WaitForSeconds(0.79f);
        isAnimating = false;
        // onGoingToMachine comes from Init, and invoking it throws if Init was never called.
        this.onGoingToMachine();
    }

    /// <summary>
    /// false sends the view up, and true returns it to its recorded position.
    /// </summary>
    public void ShowClawbert(bool show) {
        if (!show) {
            PlayClawbertGoingUpAnimation();
        } else {
            SetClawbertAtNormalStance();
        }
    }
}
