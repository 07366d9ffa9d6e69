/*
 * Real-money purchases through the billing service. Init registers the products: the store's IAP
 * rows charged in PREMIUM and the hats sold for real money (Hat.iap), priced from the data model
 * (IAP.chargesAmount, or Hat.buyPrice, in cents). IsReady once the service has answered,
 * IsAbleTouse when it is usable. BuyConsumable answers with a PurchaseResponse: response is true
 * only when the purchase was paid, and purchaseId names the product to give.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPController : Singleton<IAPController>
{
    public class PurchaseResponse
    {
        public bool response;
        public string purchaseId;
    }

    private bool ready = false;
    private bool ableToUse = false;

    public void Init()
    {
        Dictionary<string, decimal> productPrices = new Dictionary<string, decimal>();

        foreach (IAP item in Singleton<DAO>.Instance.data.Store.IAP)
        {
            if (item.chargesType == "PREMIUM" && !productPrices.ContainsKey(item.id))
            {
                productPrices.Add(item.id, item.chargesAmount / 100m);
            }
        }

        foreach (Hat hat in Singleton<DAO>.Instance.data.Items.Hat)
        {
            if (!string.IsNullOrEmpty(hat.iap) && !productPrices.ContainsKey(hat.iap))
            {
                productPrices.Add(hat.iap, hat.buyPrice / 100m);
            }
        }

        BillingStandIn.Initialize(productPrices, initialized =>
        {
            ableToUse = initialized;
            ready = true;
        });
    }

    public bool IsReady()
    {
        return ready;
    }

    public bool IsAbleTouse()
    {
        return ableToUse;
    }

    public string GetPrice(string productId)
    {
        return BillingStandIn.GetLocalizedPrice(productId);
    }

    public void BuyConsumable(string productId, Action<PurchaseResponse> callback)
    {
        BillingStandIn.Purchase(productId, (paid, purchaseId) =>
        {
            callback(new PurchaseResponse { response = paid, purchaseId = purchaseId });
        });
    }
}
