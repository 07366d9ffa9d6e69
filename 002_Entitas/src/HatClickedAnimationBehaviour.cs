/*
 * Toggles a hat between its open and close animations on each click, with an optional sound for
 * each, and ignores clicks while any popup is open.
 */
using UnityEngine;

public class HatClickedAnimationBehaviour : MonoBehaviour {
	[SerializeField] private Animator _animator;

	[SerializeField] private string openAnimName;
	[SerializeField] private string closeAnimName;

	[SerializeField] private string sfxNameWhenClosing;
	[SerializeField] private string sfxNameWhenOpening;

	/// <summary>
	/// Starts true to match the open animation that Start plays.
	/// </summary>
	private bool isOpen = true;

	private void Start () {
		_animator.Play (openAnimName);
	}

	private void OnMouseDown () {
		if (PopupManager.Instance != null && PopupManager.Instance.GetOpenPopupsAmount () > 0) {
			return;
		}

		if (isOpen) {
			_animator.Play (closeAnimName);
			// An empty sound name or a missing AudioManager skips the sound, but the animation
			// still plays.
			if (!string.IsNullOrEmpty (sfxNameWhenClosing) && AudioManager.Instance != null) {
				AudioManager.Instance.PlayUniqueSfx (sfxNameWhenClosing);
			}
			isOpen = false;
		} else {
			_animator.Play (openAnimName);
			if (!string.IsNullOrEmpty (sfxNameWhenOpening) && AudioManager.Instance != null) {
				AudioManager.Instance.PlayUniqueSfx (sfxNameWhenOpening);
			}
			isOpen = true;
		}
	}
}
