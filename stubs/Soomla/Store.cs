// Stands in for the Soomla Store: it answers unpaid. Initialize takes the catalogue and logs it, every
// balance is 0 and nothing is bought; the store events are plain static delegates that only test code raises.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualGood[] GetGoods();
        VirtualCategory[] GetCategories();
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            Debug.Log("SoomlaStore.Initialize: version " + storeAssets.GetVersion() + ", "
                + storeAssets.GetGoods().Length + " goods");
        }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId)
        {
            return 0;
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    public class PurchaseWithMarket
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }
    }

    public class PurchasableVirtualItem
    {
        public PurchasableVirtualItem(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name) : base(name)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(name)
        {
        }
    }

    public class VirtualCategory
    {
    }

    public class VirtualCurrency
    {
    }

    public class VirtualCurrencyPack
    {
    }
}
