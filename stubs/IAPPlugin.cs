// Stand-in for the store's billing plug-in (IAPPlugin; the scripts also name its namespace Stores)
// and Unity IAP's purchase types: a billing stand-in. Every purchase and restore answers unpaid: it
// is logged and nothing is granted. Only a test's own call (PayNextPurchase, internal to the game's assembly and its tests) lets one
// purchase through, which then reaches InAppResults.Instance.onSuccess with that product id.
using UnityEngine;
using UnityEngine.Purchasing;

namespace Stores
{
}

public class IAPPlugin
{
    public static readonly IAPPlugin instance = new IAPPlugin();

    bool payNext;

    internal void PayNextPurchase()
    {
        payNext = true;
    }

    public void BuyProductID(string productId)
    {
        if (!payNext)
        {
            Debug.Log("IAP: " + productId + " not paid, nothing granted");
            return;
        }
        payNext = false;
        InAppResults.Instance.onSuccess(new PurchaseEventArgs(new Product(new ProductDefinition(productId))));
    }

    public void RestorePurchases()
    {
        Debug.Log("IAP: restore found no paid purchase, nothing granted");
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
