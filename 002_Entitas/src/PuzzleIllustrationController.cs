/*
 * Wraps a puzzle illustration's Animator and its confetti object.
 */
using UnityEngine;

public class PuzzleIllustrationController : MonoBehaviour
{
    [SerializeField] Animator animator = null;

    [SerializeField] GameObject confetti = null;

    /// <summary>
    /// Disabling does not hide confetti that is already showing; confetti is only ever switched on
    /// here.
    /// </summary>
    public void EnableAnimation(bool shouldEnable, bool showConfetti = false)
    {
        animator.enabled = shouldEnable;

        if (showConfetti)
        {
            ShowConfetti();
        }
    }

    public void ShowConfetti()
    {
        confetti.SetActive(true);
    }
}
