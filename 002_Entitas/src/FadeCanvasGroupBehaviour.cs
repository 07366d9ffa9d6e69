/*
 * Fades a CanvasGroup in, out or to a partial alpha with DOTween. It can activate the object
 * before fading in and deactivate it after fading out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class FadeCanvasGroupBehaviour : MonoBehaviour{
	private CanvasGroup theCanvas;
	/// <summary>
	/// Static default shared by both duration fields and by DoFade's partial path.
	/// </summary>
	private static float defaultFadeDuration = 0.3f;
	
	public float fadeInDuration = defaultFadeDuration, fadeOutDuration = defaultFadeDuration;
	public bool manageActivation = true; // If false, the system won't activate/deactivate the game object

	private void Awake()
	{
		theCanvas = GetComponent<CanvasGroup>();
	}

	public void DoFadeIn(float overrideDuration = -1)
	{
		// A non-negative override is stored, so it also applies to later calls that pass no
		// duration.
		if (overrideDuration >= 0)
		{
			fadeInDuration = overrideDuration;
		}

		// auto activate game obejct
		if (manageActivation)
		{
			gameObject.SetActive(true);
		}

		// Start Tween, dropping a fade-out still running so that its end does not hide the object again
		theCanvas.DOKill();
		theCanvas.DOFade (1f, fadeInDuration);
	}

	public void DoFadeOut(float overrideDuration = -1)
	{
		if (overrideDuration >= 0)
		{
			fadeOutDuration = overrideDuration;
		}

		// on fading complete, hide it
		theCanvas.DOFade (0.0f, fadeOutDuration).OnComplete(() =>
		{
			// auto deactivate game object
			if (manageActivation)
			{
				gameObject.SetActive(false);
			}
		});
	}

	/// <summary>
	/// 0 and 1 go through DoFadeOut and DoFadeIn, with their activation handling and stored
	/// durations. Any other value only tweens the alpha, so the object stays active.
	/// </summary>
	public void DoFade(float customFadeValue, float overrideDuration = -1f)
	{
		// If value is 0, do a fade out
		if (customFadeValue == 0)
		{
			DoFadeOut(overrideDuration);
			return;
		}

		// If value is 1, do a fade in
		if (customFadeValue == 1)
		{
			DoFadeIn(overrideDuration);
			return;
		}

		
		// What weird value for duration, you crazy codder
		if (overrideDuration == -1)
		{
			// -1 means no override here, so the tween uses the 0.3 s default rather than the
			// stored fade durations.
			overrideDuration = defaultFadeDuration;
		}

		// Everything else, script should not auto-stop game object. Just apply the desired opacity value to it based on tween parameters
		theCanvas.DOFade (customFadeValue, overrideDuration);
	}

}
