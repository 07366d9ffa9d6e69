using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 Languages popup contoller.  Shows the list of available languages by fetching the DAO database.
 */
public class PopupLanguagesController : PopupBaseController
{
	#region Variables
	[SerializeField]
	private GameObject languagePopup;

	[SerializeField]
	private Transform languageContainer;
    #endregion

	#region MAIN_METHODS
	/*
	 Start waits for the DAO to be ready. 
	 */
	IEnumerator Start()
	{
		while( !Singleton<InitializationManager>.Instance.IsReady() )
		{
			yield return null;
		}

		List<Languages> langs = Singleton<DAO>.Instance.data.Parameters.Languages;
		InitLanguages( langs );
	}

	/*
	 Takes a list of languages and instantiates the appropiate list objets for displaying.
	 */
	private void InitLanguages( List<Languages> langs )
	{
		foreach (Languages lang in langs )
		{
			if( lang.available.ToLower() == "true" )
			{
				GameObject item = Instantiate( languagePopup, languageContainer, false);
				item.GetComponent<LanguageComponent>().Init( lang );
			}
		}
	}
	public override void ToggleVisibility()
	{
		base.ToggleVisibility();

		foreach(Transform transform in languageContainer )
		{
			transform.gameObject.GetComponent<LanguageComponent>().Refresh();
		}
	}
	#endregion
}
