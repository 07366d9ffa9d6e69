/*
 * Reacts to clicks on a hat with particles, a scale shake, an animation and a sound. In one-shot
 * mode each click replays them all. In toggle mode, clicks alternate between starting the effect
 * and muting music, and stopping it and restoring music from the saved "musicOn" setting. The
 * sound channel is kept so that the stop branch and OnDestroy can end it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class HatClickedParticleEmiter : MonoBehaviour {
	[SerializeField] private ParticleSystem _particles;

	[SerializeField] private Animator _animator;

	[SerializeField] private string _animName;

	[SerializeField] private string _sfxName;
	[SerializeField] private bool _loop;

	[SerializeField] private bool startOn;
	[SerializeField] private bool isToggle;

	private bool isOn = false;
	private int channel;


	private void Start () {
		StartCoroutine (StarOnCheck ());
	}

	private IEnumerator StarOnCheck () {
		// Resumes on the next frame, after this frame's Start calls, then fires once if startOn is
		// set, with popups ignored.
		yield return null;
		if (startOn) {
			OnMouseDown (startOn);
		}
	}

	public void Emit () {
		if (_particles != null) {
			_particles.Play ();
		}
	}

	private void OnMouseDown () {
		OnMouseDown (false);
	}

	private void OnMouseDown (bool ignorePopUps = false) {
		// Clicks are dropped while a popup is open, unless the call comes from the startup check.
		if (PopupManager.Instance != null && !ignorePopUps && PopupManager.Instance.GetOpenPopupsAmount () > 0) {
			return;
		}

		if (!isToggle) {
			Emit ();
			ShakeSkale ();
			if (_animator != null) {
				_animator.Play (_animName);
			}

			if (!string.IsNullOrEmpty (_sfxName)) {
				channel = AudioManager.Instance.PlayUniqueSfx (_sfxName, 1, _loop);
			}
		} else {
			if (isOn) {
				isOn = false;
				ShakeSkale ();
				AnimatorHelper.RewindAndStop (_animator);
				AudioManager.Instance.StopUniqueSfx (channel);
				AudioManager.Instance.ToggleMusic (PlayerPrefs.GetString ("musicOn", "True") == "True");
				if (_particles != null) {					
					_particles.Stop ();
				}
			} else {
				isOn = true;
				Emit ();
				ShakeSkale ();
				// Rebind returns the animator to its default state before the animation replays
				// from the start.
				_animator.Rebind ();
				_animator.Play (_animName);
				channel = AudioManager.Instance.PlayUniqueSfx (_sfxName, 1, _loop);
				AudioManager.Instance.ToggleMusic (false);
			}
		}
	}

	private void ShakeSkale () {
		// DOComplete ends any running tween first, so shakes do not stack and the scale settles
		// before the next one.
		transform.DOComplete ();
		transform.DOShakeScale (0.15f, 0.5f, 10, 90, true);
	}

	private void OnDestroy () {
		if (isToggle && !string.IsNullOrEmpty (_sfxName) && _loop && AudioManager.Instance != null) {
			AudioManager.Instance.ToggleMusic (PlayerPrefs.GetString ("musicOn", "True") == "True");
			AudioManager.Instance.StopUniqueSfx (channel);
		}
	}
}
