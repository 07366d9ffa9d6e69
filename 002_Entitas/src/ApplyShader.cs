/*
 * Loads the world art prefab chosen by worldID under this object each time it is enabled and
 * destroys it when disabled. It can also set or clear one material on every Image beneath it. Call
 * HasShader before enabling so OnEnable applies the material to the fresh copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyShader : MonoBehaviour
{
	[SerializeField]
	private Material material;
	private Transform firstChild;

	[SerializeField]
	private int worldID;
	private bool usesShader;

	public void OnEnable()
	{
		Debug.Log("MachineUI/UIWorld_"+worldID.ToString("0000"));
		// worldID is zero-padded to four digits, so 7 loads MachineUI/UIWorld_0007.
		firstChild = GameObject.Instantiate(Resources.Load("MachineUI/UIWorld_"+worldID.ToString("0000")) as GameObject,transform,false).transform;
		if (usesShader)
			Apply(null,true);
	}
	public void OnDisable()
	{
		Destroy(firstChild.gameObject);
		firstChild = null;
	}
	public void HasShader (bool value)
	{
		usesShader = value;
	}
	public void Apply(GameObject go = null, bool isFirstRun = true)
	{
		if (go == null) 
		{
			go = gameObject; //go into itself and its children
		}

		// Only a first call made while firstChild is null walks the children of go's first child.
		// Otherwise the direct children of go are walked, which includes the loaded copy.
		var toLoop = firstChild;
		if (isFirstRun && toLoop == null) 
		{
			toLoop = go.transform.GetChild (0); //go into each children
		}
		else
		{
			toLoop = go.transform;
		}

		// Depth-first: an item's children get the material before the item's own Image does.
		foreach (Transform item in toLoop) 
		{
			if (item.childCount > 0) 
			{
				Apply (item.gameObject,false);
			}
			Debug.Log ("Apply: "+item.name);

			Image image = item.gameObject.GetComponent<Image>();

			if(image != null)
			{
				image.material = material;
			}
		}
	}

	/// <summary>
	/// Same traversal as Apply; setting material to null puts each Image back on Unity UI's default
	/// material.
	/// </summary>
	public void Remove(GameObject go = null, bool isFirstRun = true)
	{
		if (go == null) 
		{
			go = gameObject; //go into itself and its children
		}

		var toLoop = firstChild;
		if (isFirstRun && toLoop == null) 
		{
			toLoop = go.transform.GetChild (0); //go into each children
		}
		else
		{
			toLoop = go.transform;
		}

		foreach (Transform item in toLoop) 
		{
			if (item.childCount > 0) 
			{
				Remove (item.gameObject,false);
			}
			Debug.Log ("Remove: "+item.name);

			Image image = item.gameObject.GetComponent<Image>();

			if(image != null)
			{
				image.material = null;
			}
		}
	}
}
