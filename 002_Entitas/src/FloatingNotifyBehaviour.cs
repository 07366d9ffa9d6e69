/*
 * A floating toast that shows a progress counter and bar and runs a callback when tapped.
 * SetProgress stores the values and writes the text. The bar animates to current/total each time
 * the object is enabled, so SetProgress has to come before enabling for the bar to match. Tapping
 * invokes the callback and then dismisses the toast through the DismissAnimationBehaviour on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

//Component in charge of the +1 behaviour
public class FloatingNotifyBehaviour : MonoBehaviour {
	[SerializeField]
	protected Text amountText;
	[SerializeField]
	protected GameObject icon;
	
	[SerializeField]
	private Slider amountCompletedSlider;

	private DismissAnimationBehaviour dismissBehaviour;

	private Action onToastPressed = null;
	private float currentProgress;
	private float totalProgress;

	[SerializeField]
	private float sliderAnimationDuration = 1.15f;
	[SerializeField]
	private Ease sliderEase = Ease.OutElastic;


	void Start()
	{
		// Until Start runs, a tap invokes the callback but does not dismiss the toast.
		if (dismissBehaviour == null)
		{
			// If needed, get dismiss behaviour from the same object
			dismissBehaviour = gameObject.GetComponent<DismissAnimationBehaviour>();
		}
	}

	public void SetOnToastPressed(Action onToastPressed) {
		this.onToastPressed = onToastPressed;
	}

	public void SetProgress(int currentProgress, int totalProgress) {
		// -1 marks the task as complete, so the counter shows full: (-1, 5) shows "5 / 5".
		currentProgress = currentProgress == -1 ? totalProgress : currentProgress;
		this.amountText.text = currentProgress + " / "+ totalProgress;
		this.currentProgress = currentProgress;
		this.totalProgress = totalProgress;
	}

	private void OnEnable()
	{
		_SetProgressBarWhenEnabled();
	}

	private void _SetProgressBarWhenEnabled()
	{
		// Nothing to animate without a slider
		if (amountCompletedSlider == null)
		{
			return;
		}

		// The values are stored as floats, so 3 of 5 gives 0.6. Clamp01 then keeps the target
		// within the bar's 0 to 1 range.
		float value = (currentProgress / totalProgress);

		// On enable - animated value
		amountCompletedSlider.DOValue(Mathf.Clamp01(value), sliderAnimationDuration).SetEase(sliderEase);
	}
	
	public void OnToastPressed() {
		if (onToastPressed != null) {
			onToastPressed();
		}

		// If tapped, dismiss this component
		if (dismissBehaviour != null)
		{
			dismissBehaviour.Dismiss();
		}
	}
}
