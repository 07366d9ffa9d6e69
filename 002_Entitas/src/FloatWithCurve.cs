/*
 * Bobs the object up and down around its starting local position, sampling the curve over a
 * repeating cycle of speed seconds and scaling it by distance.
 */
using UnityEngine;

public class FloatWithCurve : MonoBehaviour
{
	public float speed = 3f;

	public float distance = 25f;

	public AnimationCurve floating;

	private Vector3 startingPos;

	private float step;

	private void Start()
	{
		startingPos = transform.localPosition;
	}

	private void Update()
	{
		step += Time.deltaTime;
		while (step > speed)
		{
			step -= speed;
		}
		transform.localPosition = new Vector3(startingPos.x, startingPos.y + floating.Evaluate(step / speed) * distance, startingPos.z);
	}
}
