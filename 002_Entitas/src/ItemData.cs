/*
 * Holds an item's Unity position and rotation with its type and data id strings.
 */
using UnityEngine;

public class ItemData
{
	public Vector3 position;
	public Quaternion rotation;
	public string itemType;
	public string dataId;

	public ItemData()
	{
		
	}
}
