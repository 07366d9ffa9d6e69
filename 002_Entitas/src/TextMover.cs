/*
 * Moves this object on screen by following a one-finger drag. Each frame it reads the touch
 * movement since the last frame and adds it, scaled by speed and frame time, to the position.
 */
using UnityEngine;

public class TextMover : MonoBehaviour
{

	[SerializeField]
	private float speed = 30.0f;

	// Update is called once per frame
	void Update ()
	{
		float h, v;
		
		// Get horizontal and vertical movement from touch.
		GetMobile(out h, out v);
		
		// Move the position
		transform.position += new Vector3(h, v) * speed * Time.deltaTime;
	}

	void GetMobile(out float h, out float v)
	{
		// Only a moving first touch counts; no touch, or a touch that began, ended or is resting,
		// yields zero so the object stays still.
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved) 
		{
			Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
			h = touchDeltaPosition.x;
			v = touchDeltaPosition.y;
		}
		else 
		{
			h = v = 0.0f;
		}
	}

	/// <summary>
	/// Reads the keyboard or joystick axes, each in the range −1 to 1, in place of the touch delta.
	/// </summary>
	void GetDesktop(out float h, out float v)
	{
		h = Input.GetAxis("Horizontal");
		v = Input.GetAxis("Vertical");
	}
}
