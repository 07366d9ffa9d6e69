/*
 * Plays a set of hat animations and a sound whenever the linked GrabBehaviour reports grabbing an
 * egg, gem, coin or pinata, unless a popup is open.
 */
using UnityEngine;

public class HatPlayAnimOnGrabBehaviour : MonoBehaviour {
	[SerializeField] private Animator[] _animator;

	[SerializeField] private string[] _animName;

	[SerializeField] private string _sfxName;

	[SerializeField] private GrabBehaviour _grabBehaviour;

	private void OnEnable () {
		// These subscriptions are paired with OnDisable, so re-enabling the component does not add
		// the handlers twice.
		_grabBehaviour.OnGrabEgg += PlayAnimations;
		_grabBehaviour.OnGrabGem += PlayAnimations;
		_grabBehaviour.OnGrabCoin += PlayAnimations;
		_grabBehaviour.OnGrabPinata += PlayAnimations;
	}

	private void OnDisable () {
		_grabBehaviour.OnGrabEgg -= PlayAnimations;
		_grabBehaviour.OnGrabGem -= PlayAnimations;
		_grabBehaviour.OnGrabCoin -= PlayAnimations;
		_grabBehaviour.OnGrabPinata -= PlayAnimations;
	}

	private void PlayAnimations () {
		if (PopupManager.Instance != null && PopupManager.Instance.GetOpenPopupsAmount () > 0) {
			return;
		}

		// _animName is read at the same index as _animator, so it needs an entry for every
		// animator.
		for (int i = 0; i < _animator.Length; i++) {
			_animator [i].Play (_animName [i]);
		}

		if (_sfxName != string.Empty) {
			AudioManager.Instance.PlayUniqueSfx (_sfxName);
		}
	}
}
