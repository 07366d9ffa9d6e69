// Stand-in for the store's billing behind Unity Purchasing (UnityEngine.Purchasing): every purchase answers NOT paid.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
	public static class BillingStandIn
	{
		// false: every purchase comes back not paid. Only test code may set it to true.
		public static bool paid;

		static readonly Dictionary<string, decimal> s_Prices = new Dictionary<string, decimal>();

		public static bool IsInitialized { get; private set; }

		// Registers the catalogue (product id -> price in dollars) and calls back true.
		public static void Initialize(IDictionary<string, decimal> productPrices, Action<bool> onInitialized)
		{
			if (productPrices != null)
				foreach (KeyValuePair<string, decimal> p in productPrices) s_Prices[p.Key] = p.Value;
			IsInitialized = true;
			Debug.Log("[billing] initialized with " + s_Prices.Count + " products");
			onInitialized?.Invoke(true);
		}

		public static string GetLocalizedPrice(string productId) =>
			productId != null && s_Prices.TryGetValue(productId, out decimal price) ? "$" + price.ToString("0.00", CultureInfo.InvariantCulture) : "";

		public static void Purchase(string productId, Action<bool, string> onResult)
		{
			bool ok = paid && productId != null && s_Prices.ContainsKey(productId);
			Debug.Log("[billing] purchase " + productId + ": " + (ok ? "paid" : "not paid"));
			onResult?.Invoke(ok, productId);
		}
	}
}
