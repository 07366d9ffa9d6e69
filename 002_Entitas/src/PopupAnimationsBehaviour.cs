/*
 * Animates a popup with DOTween. Show fades the overlay in and pops the panel from 80% to full
 * scale. Hide fades the overlay out, shrinks the panel to zero, and only then deactivates the
 * object and notifies the given PopupBaseController.
 */
using DG.Tweening;
using UnityEngine;

public class PopupAnimationsBehaviour : MonoBehaviour
{
	[SerializeField] private CanvasGroup _overlay;
	[SerializeField] private RectTransform _panel;

	private float originalAlpha;

	private void Awake()
	{
		// The editor-set alpha is captured once, so Show fades back to it rather than to 1.
		originalAlpha = _overlay.alpha;
	}

	public void Show()
	{
		gameObject.SetActive(true);

		_overlay.alpha = 0;
		DOTween.To(
			() => _overlay.alpha,
			x => _overlay.alpha = x,
			originalAlpha,
			0.1f
			);

		// Killing running panel tweens stops a pending Hide scale, and with it the OnComplete that
		// would deactivate the popup right after it reopens.
		_panel.DOKill();
		_panel.localScale = Vector3.one * 0.8f;
		_panel.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
	}

	public void Hide(PopupBaseController pbc)
	{
		DOTween.To(
			() => _overlay.alpha,
			x => _overlay.alpha = x,
			0,
			0.1f
			);

		// Deactivation and the hide callback wait for this 0.15-second tween, not for the overlay
		// fade.
		_panel.DOScale(Vector3.zero, 0.15f).SetEase(Ease.InBack).OnComplete
			(() => {
				DeactivatePopup(pbc);
			}
		);
	}

	private void DeactivatePopup(PopupBaseController pbc)
    {
		gameObject.SetActive(false);
		pbc.CallHideCallbcack();
	}
}
