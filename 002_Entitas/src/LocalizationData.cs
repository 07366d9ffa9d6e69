/*
 * Holds a key and a value string, both private, behind an empty constructor.
 */
using UnityEngine;

public class LocalizationData
{
	private string key;
	private string value;

	public LocalizationData()
	{
		
	}
}
