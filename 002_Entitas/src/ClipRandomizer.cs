/*
 * Plays one animator state chosen at random from the listed names, at start and on each ChangeClip
 * call.
 */
using UnityEngine;

public class ClipRandomizer : MonoBehaviour
{
	[SerializeField]
	private string[] _clips;
	[SerializeField]
	private Animator _animator;

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	private void Start()
	{
		ChangeClip();
	}

	public void ChangeClip()
	{
		_animator.Play(_clips[Random.Range(0, _clips.Length)]);
	}
}
