/*
 * Makes sure transformOverride is set, falling back to its own transform, whenever the object is
 * enabled, then looks up the CurrenciesController under a fixed canvas path.
 */
using UnityEngine;

public class OnCollectedBehaviour : MonoBehaviour
{
    public Currencies currency;
	public Transform transformOverride;

	private void OnEnable()
	{
		if (transformOverride == null)
		{
			transformOverride = transform;
		}
		var currencies = GameObject.Find("/CanvasCurrencies/Currencies/");
		if (currencies != null)
		{
			var currenciesCtr = currencies.GetComponent<CurrenciesController>();

			if (currenciesCtr != null)
			{
				
			}
		}
	}
}
