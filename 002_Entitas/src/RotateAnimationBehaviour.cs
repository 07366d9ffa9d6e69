/*
 * Runs an endless DOTween sequence that turns objectToRotate in four quarter-turn steps with an
 * elastic ease, ending back at zero. The sequence is built on enable and killed on disable.
 * StopRotation and StartRotation pause and resume it in between.
 */
using DG.Tweening;
using UnityEngine;

public class RotateAnimationBehaviour : MonoBehaviour
{
	[SerializeField] private GameObject objectToRotate;
	[SerializeField] private bool clockwise = true;
	[SerializeField] private float rotationDuration = 1;
	
	Sequence infiniteSequence;

	private void OnEnable()
	{
		if (infiniteSequence == null)
        {
			infiniteSequence = DOTween.Sequence();
			// A loop count of -1 makes the sequence repeat forever.
			infiniteSequence.SetLoops(-1);
		}

		// Negative Z turns clockwise as seen on screen, so clockwise steps go to -90, -180 and
		// -270 before returning to 0.
		float z = clockwise ? -90 : 90;
		Tweener tw = objectToRotate.transform.DOLocalRotate(new Vector3(0, 0, transform.localRotation.z + z), rotationDuration).SetEase(Ease.InOutElastic);
		Tweener tw2 = objectToRotate.transform.DOLocalRotate(new Vector3(0, 0, transform.localRotation.z + z*2), rotationDuration).SetEase(Ease.InOutElastic);
		Tweener tw3 = objectToRotate.transform.DOLocalRotate(new Vector3(0, 0, transform.localRotation.z + z*3), rotationDuration).SetEase(Ease.InOutElastic);
		Tweener tw4 = objectToRotate.transform.DOLocalRotate(new Vector3(0, 0, 0), rotationDuration).SetEase(Ease.InOutElastic);

		infiniteSequence.Append(tw);
		// Each interval pads its step to one second. For example, a rotationDuration of 0.6 gives
		// a 0.4-second pause, and 1 gives none.
		infiniteSequence.AppendInterval(1 - rotationDuration);
		infiniteSequence.Append(tw2);
		infiniteSequence.AppendInterval(1 - rotationDuration);
		infiniteSequence.Append(tw3);
		infiniteSequence.AppendInterval(1 - rotationDuration);
		infiniteSequence.Append(tw4);
		infiniteSequence.AppendInterval(1 - rotationDuration);

		// Play is called explicitly after the tweens are appended, so the sequence starts on every
		// enable.
		StartRotation();
	}

	// The sequence is built on enable, so it is dropped on disable rather than appended to again.
	private void OnDisable()
	{
		if (infiniteSequence != null)
		{
			infiniteSequence.Kill();
			infiniteSequence = null;
		}
	}

	public void StopRotation()
    {
		if(infiniteSequence != null)
        {
			// Pausing keeps the sequence and its position, so StartRotation resumes from the same
			// step.
			infiniteSequence.Pause();
		}
	}

	public void StartRotation()
    {
		if (infiniteSequence != null)
		{
			infiniteSequence.Play();
		}
	}
}
