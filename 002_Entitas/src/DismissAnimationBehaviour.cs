/*
 * Slides a toast up after it has been shown for lifeTime seconds, then hides it and puts it back
 * in place for reuse.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DismissAnimationBehaviour : MonoBehaviour
{
	public float lifeTime = 2.15f;
	public float animationDuration = 0.19f;
	public float goOutOffset = 69f;
	public bool deactivateGameObjectOnFinish = true;
	public Ease animationEase = Ease.OutBack;

	private void OnEnable()
	{
		// Start or resume
		StartCoroutine(DismissAfterTime());
	}

	/// <summary>
	/// Disabling cancels the pending timer, and re-enabling starts the full lifeTime again.
	/// </summary>
	private void OnDisable()
	{
		// Pause
		StopAllCoroutines();
	}

	private IEnumerator DismissAfterTime()
	{
		yield return new WaitForSeconds(lifeTime);
		Dismiss();
	}

	public void Dismiss()
	{
		// original place to restore on complete
		Vector3 originalLocalPosition = this.transform.localPosition;

		// position where it should go out
		float positionToGo = this.transform.localPosition.y + goOutOffset;

		// Do go-out animation. On complete hide it.
		transform.DOLocalMoveY(positionToGo, animationDuration).SetEase(animationEase).OnComplete(() =>
		{
			// deactivate the object
			if (deactivateGameObjectOnFinish)
			{
				// Deactivation runs before the position is restored, so the object is back in
				// place the next time it is enabled.
				gameObject.SetActive(false);
			}

			// restore it to its orginal place.
			transform.localPosition = originalLocalPosition;
		});
	}
}
