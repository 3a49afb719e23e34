// Stands in for the Soomla Store: it answers unpaid. Initialize takes the catalogue and logs it; balances are
// kept by item id, but nothing here buys or grants an item, so every balance stays 0 unless test code sets one;
// the store events are plain static delegates that only test code raises.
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
        private static readonly Dictionary<string, int> s_Balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            int balance;
            s_Balances.TryGetValue(itemId, out balance);
            return balance;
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
