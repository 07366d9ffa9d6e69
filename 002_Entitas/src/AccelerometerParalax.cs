/*
 * Sways the object around its starting local position as the device tilts, easing toward the
 * target each frame. The x offset follows acceleration.x, and the y offset follows acceleration.y
 * plus acceleration.z. Each is clamped to [-1, 1] and scaled by its displacementVector component
 * and displacementForce.
 */
using UnityEngine;

public class AccelerometerParalax : MonoBehaviour {
	
	private Vector3 startPosition;
	
	// Use this Variable to dtermine the Displacement Direction
	public Vector2 displacementVector = Vector2.one;
	public float displacementForce = 1.0f;
	public float speed =2.0f;




	// Use this for initialization
	void Start () {
		// Normalized, so the default (1, 1) becomes about (0.707, 0.707). A force of 10 then
		// limits each axis offset to about 7.07.
		displacementVector = displacementVector.normalized;
		startPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 targetPosition = new Vector3(startPosition.x + Mathf.Clamp(Input.acceleration.x, -1.0f, 1.0f)* displacementVector.x * displacementForce, startPosition.y +  Mathf.Clamp(Input.acceleration.y+Input.acceleration.z, -1.0f, 1.0f) * displacementVector.y * displacementForce, 
			startPosition.z);
		 
		// Lerp with deltaTime times speed moves part of the way each frame instead of snapping to
		// the target.
		transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition,Time.deltaTime * speed); 
		
	}
}
