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
		var c = GameObject.Find("/CanvasCurrencies/Currencies/");
		if (c != null)
		{
			var currenciesCtr = c.GetComponent<CurrenciesController>();

			if (currenciesCtr != null)
			{
				
			}
		}
	}
}
