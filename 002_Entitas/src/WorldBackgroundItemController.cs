/*
 * Fades its CanvasGroup to fully opaque when it is the current background and to fully transparent
 * otherwise, over transitionDuration seconds.
 */
using DG.Tweening;
using UnityEngine;

public class WorldBackgroundItemController : MonoBehaviour {
    public string machineId;
    [SerializeField]
    private CanvasGroup canvasGroup;

    public float transitionDuration = 0.3F;

    public void DoTransition (bool isCurrent) {
        var targetAlpha = isCurrent ? 1.0F : 0F;
        canvasGroup.DOFade(targetAlpha, transitionDuration);
    }
}
