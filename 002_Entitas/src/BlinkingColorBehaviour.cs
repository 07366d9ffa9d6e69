/*
 * Alternates an Image between two colors with DOTween while enabled, and restores the original
 * color when stopped or disabled.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BlinkingColorBehaviour : MonoBehaviour
{
	public Image imageToBlink;
	public Color originalColor;
	public Color blinkColor;
	public float blinkTimer = 0.5f;

	private bool continueForever = true;

	private void OnEnable()
	{
		// Start or resume
		StartCoroutine(StartBlinking());
	}

	// Changes the color of the image forever (until you tell him not to!)
	private IEnumerator StartBlinking()
	{
		bool isOriginalColor = true;
		continueForever = true;
		while (continueForever)
		{
			// Each tween takes half the period and then holds. With blinkTimer 0.5, each color
			// change fades over 0.25 s and one step lasts 0.5 s.
			imageToBlink.DOColor(isOriginalColor ? blinkColor : originalColor, blinkTimer / 2f);
			yield return new WaitForSeconds(blinkTimer);
			isOriginalColor = !isOriginalColor;
		}
		imageToBlink.color = originalColor;
	}

	// Stop loop and return image to original color
	public void StopBlinking()
	{
		// The loop sees the cleared flag at its next check, after its current wait.
		continueForever = false;
		imageToBlink.DOKill();
		imageToBlink.color = originalColor;
	}

	// Reset image original color
	private void OnDisable()
	{
		StopBlinking();
	}
}
