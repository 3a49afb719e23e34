/*
 * Hides a set of objects, and its own object, once the no-ads item is owned. Ownership is checked
 * at start, after a successful restore of transactions, and after a market purchase of the item
 * named "No ads". It is also polled about once a second after the store is initialized. The start
 * and purchase paths also set LaunchController.NoAds.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

namespace Soomla.Store.Example
{
	public class NoAdsPurchaseCatcher : MonoBehaviour
	{
		private LaunchController launchController;
		public GameObject[] ToDisappear;
		private float MyTimer;

		void Start ()
		{
			// Handlers are subscribed before the controller check and removed in OnDestroy.
			// Without a controller, purchases are ignored, but restores still hide the objects.
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			launchController = Locator.Get<LaunchController>();
			if (!launchController)
			{
				return;
			}

			launchController.NoAds = StoreInventory.GetItemBalance(GameStoreAssets.VirtualItemIds.no_ads.ToString()) >= 1;

			if (launchController.NoAds)
			{
				DisappearEverything();
			}
		}

		public void onRestoreTransactionsFinished(bool success)
		{
			if (success)
			{
				if (StoreInventory.GetItemBalance(GameStoreAssets.VirtualItemIds.no_ads.ToString()) >= 1)
				{
					DisappearEverything();
				}
			}
		}

		void Update()
		{
			MyTimer += Time.deltaTime;
			// MyTimer resets only once the store is initialized, so before that the check repeats
			// every frame after the first second.
			if (MyTimer >= 1.0f)
			{
				if (StoreInitializer.bStoreInitialized)
				{
					MyTimer = 0.0f;
					if (StoreInventory.GetItemBalance(GameStoreAssets.VirtualItemIds.no_ads.ToString()) >= 1)
					{
						DisappearEverything();
					}
				}
			}
		}		

		void OnDestroy()
		{
			StoreEvents.OnMarketPurchase -= onMarketPurchase;
			StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
		}

		private void DisappearEverything()
		{
			for (int DisItem = 0; DisItem < ToDisappear.Length; DisItem++)
			{
				ToDisappear[DisItem].SetActive(false);
			}

			// Deactivating this object also stops Update, which ends the polling.
			gameObject.SetActive(false);
		}

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
		{
			if (!launchController)
			{
				return;
			}

			if (pvi.Name == "No ads")
			{
				launchController.NoAds = true;
				DisappearEverything();
			}
		}
	}
}
