// Stand-in for the game's wrapper of the store's billing: every purchase ends unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyBilling : CustomUnitySingletonPersistent<MyBilling>
{
    [Serializable]
    public class Product
    {
        public string ProductId;
        public int Reward;
    }

    public delegate void ConsumeEvent(string sku, bool isSuccess);
    public static event ConsumeEvent OnConsume;

    public List<Product> Products = new List<Product>();

    public void PurchaseAndConsume(string sku)
    {
        Consume(sku, false);
    }

    // How the store ends a purchase; only a test's own call ends one paid.
    internal void Consume(string sku, bool isSuccess)
    {
        if (OnConsume != null)
        {
            OnConsume(sku, isSuccess);
        }
    }

    public int GetRewardForItem(string sku)
    {
        Product product = Products.Find(p => p.ProductId == sku);
        return product == null ? -1 : product.Reward;
    }
}
