/*
 * The Start coroutine yields one frame at a time until InitializationManager reports ready, then
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupMenuController : PopupBaseController
{
	#region Variables
	[SerializeField]
	private GameObject menuItemPrefab;
	#endregion

	#region MAIN_METHODS
	IEnumerator Start()
	{
		while( !Singleton<InitializationManager>.Instance.IsReady() )
		{
			yield return null;
		}
	}
	#endregion 
}
