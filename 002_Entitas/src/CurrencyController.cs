/*
 * Shows a currency's sprite, looked up by its atlas name, with the amount as label text.
 */
using UnityEngine;

[RequireComponent(typeof(UILoadSpriteFromAtlas))]
public class CurrencyController : MonoBehaviour {

	[SerializeField]
	UnityEngine.UI.Text label;

	public void Init(Currency c, int amount){
		GetComponent<UILoadSpriteFromAtlas>().ShowSprite(c.atlasName);
		label.text = amount.ToString();
	}

}
