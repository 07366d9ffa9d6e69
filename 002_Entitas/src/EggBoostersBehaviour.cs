/*
 * Shows egg booster effects: it either activates the crown object and plays its CrownActivate
 * state, or shows the speed-up object.
 */
using UnityEngine;

public class EggBoostersBehaviour : MonoBehaviour
{
	[SerializeField]
	private Animator _crownAnimator;
	[SerializeField]
	private Animator _speedupAnimator;

	public Animator _animator;

	private void Awake()
	{
		// Replaces whatever was assigned to the public field with this object's own Animator.
		_animator = GetComponent<Animator>();
	}

	public void ActivateCrown()
	{
		_crownAnimator.gameObject.SetActive(true);
		_crownAnimator.Play("CrownActivate");	
	}

	public void AccelerateEgg()
	{
		_speedupAnimator.gameObject.SetActive(true);
	}
}
