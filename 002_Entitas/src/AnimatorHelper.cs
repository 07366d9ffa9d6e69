/*
 * Extension that rebinds an Animator, resetting its state, and then disables it.
 */
using UnityEngine;

public static class AnimatorHelper {
	public static void RewindAndStop (this Animator animator) {
		animator.Rebind ();
		animator.enabled = false;
	}
}
