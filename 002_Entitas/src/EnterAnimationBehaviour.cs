/*
 * Each time the object is enabled, it jumps fallInOffset above its current local y and tweens back
 * down. A y of 0 with offset 69 starts at 69 and lands at 0.
 */
using DG.Tweening;
using UnityEngine;

public class EnterAnimationBehaviour : MonoBehaviour
{
	public float duration = 0.69f;
	public float fallInOffset = 69f;
	public Ease animationEase = Ease.OutElastic;

	private void OnEnable()
	{
		// Initial Position
		float originalYPosition = this.transform.localPosition.y;

		// Position where the object should start
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + fallInOffset, this.transform.localPosition.z);

		// position where it should go on first failing in
		transform.DOLocalMoveY(originalYPosition, duration).SetEase(animationEase);
	}
}
