/*
 * Defines the store catalog: a single lifetime good, "No ads", bought through the market for 0.99.
 * Its product id comes from VirtualItemIds.no_ads, and the catalog has no categories, currencies
 * or currency packs.
 */
using System;
using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.Example {
	public class GameStoreAssets : IStoreAssets {
		/** Static Final Members **/

		public const String TENMUFF_PACK_PRODUCT_ID = "10_pack";
		public const String MUFFIN_CURRENCY_ITEM_ID = "currency_muffin";

		/** Virtual Goods **/
		
		public static VirtualGood no_ads = new LifetimeVG(
		                                                  "No ads",                                
		                                                  "No more ads in the game",             
		                                                  "no_ads",
																											new PurchaseWithMarket(VirtualItemIds.no_ads.ToString(), 
		                                                 0.99));
		

		#region IStoreAssets implementation
		
		public int GetVersion() {
			return 0;
		}
		
		public VirtualGood[] GetGoods() {
			return new VirtualGood[] {no_ads};
		}

		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}

		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}

		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{ }; 
		}
		/// <summary>
		/// The enum name's ToString, "no_ads", is also the id that NoAdsPurchaseCatcher uses to
		/// query the item balance.
		/// </summary>
		public enum VirtualItemIds
		{
			no_ads
		}
		
		#endregion
	} 
} 
