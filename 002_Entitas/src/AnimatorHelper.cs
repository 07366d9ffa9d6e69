using UnityEngine;

public static class AnimatorHelper {
	public static void RewindAndStop (Animator animator) {
		animator.Rebind ();
		animator.enabled = false;
	}
}
