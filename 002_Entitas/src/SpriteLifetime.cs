/*
 * Destroys this game object a set number of seconds after it starts.
 */
using UnityEngine;

public class SpriteLifetime : MonoBehaviour
{
	[SerializeField] private float lifetime;

	void Start()
	{
		Destroy(gameObject, lifetime);
	}
}
