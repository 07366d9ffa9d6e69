/*
 * Spins its object around the Z axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateAllTheTime : MonoBehaviour
{
	public float speed = 180f;

	private void Update()
	{
		transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
