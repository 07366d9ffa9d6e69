using UnityEngine;

/// <summary>
/// Mostly Used for the save mechanism.
/// </summary>
public class ItemPlayerData
{
	public float positionX;
	public float positionY;
	public float positionZ;

	public float quaternionW;
	public float quaternionX;
	public float quaternionY;
	public float quaternionZ;

	public string itemType;
	public string dataId;

	public ItemPlayerData()
	{
		
	}
}
