/*
 * Scrolls the material's _MainTex offset by offsetSpeed every frame. With moveRandom on, every
 * randomChange seconds it turns the direction by a random -25 to 24 degrees and rescales it to
 * speed.
 */
using UnityEngine;

public class MaterialOffsetAnimation : MonoBehaviour
{
	public Material mat;

	public Vector2 offsetSpeed;

	public float speed = 0.3f;

	public bool moveRandom;

	public float randomChange = 0.33f;

	/// <summary>
	/// Starting far in the past makes the first Update pick a direction at once.
	/// </summary>
	private float lastRandomChange = -999f;

	private float angle;

	private Vector2 movement = Vector2.zero;

	private void Start()
	{
		angle = Random.Range(0, 360);
	}

	private void Update()
	{
		if (moveRandom && lastRandomChange + randomChange < Time.time)
		{
			lastRandomChange = Time.time;
			angle += Random.Range(-25, 25);
			offsetSpeed = DegreeToVector2(angle) * speed;
		}
		movement += offsetSpeed * Time.deltaTime;
		mat.SetTextureOffset("_MainTex", movement);
	}

	public static Vector2 RadianToVector2(float radian)
	{
		return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
	}

	public static Vector2 DegreeToVector2(float degree)
	{
		return RadianToVector2(degree * Mathf.Deg2Rad);
	}
}
