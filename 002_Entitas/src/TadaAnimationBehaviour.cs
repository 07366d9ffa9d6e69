/*
 * Plays a scale pop whenever the object is enabled: from zero to full size, or from full size to
 * zero when inverted, over tadaDuration seconds with the chosen ease.
 */
using DG.Tweening;
using UnityEngine;

public class TadaAnimationBehaviour : MonoBehaviour
{
	public bool inverted = false;
	public float tadaDuration = 0.8f;
	public Ease ease = Ease.InBounce;

	private void OnEnable()
	{
		TriggerTadaAnimation(this.inverted);
	}

	public void TriggerTadaAnimation(bool _inverted)
	{
		Vector3 fromScale;
		Vector3 toScale;
		if (_inverted)
		{
			fromScale = Vector3.one;
			toScale = Vector3.zero;
		}
		else
		{
			fromScale = Vector3.zero;
			toScale = Vector3.one;
		}
	
		// The start scale is set first, so the tween always begins from it even if an earlier pop
		// is still running.
		transform.localScale = fromScale;
		transform.DOScale(toScale, tadaDuration).SetEase(ease);
	}
}
