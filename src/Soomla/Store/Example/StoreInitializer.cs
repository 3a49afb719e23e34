using UnityEngine;

namespace Soomla.Store.Example {
	/// <summary>
	/// This shows an example of how to initialize Store with your own game assets.
	/// </summary>
	public class StoreInitializer : MonoBehaviour {
		/// <summary>
		/// Set before Initialize is called, so true means initialization was requested, not that it
		/// finished.
		/// </summary>
		public static bool bStoreInitialized = false;

		#region MonoBehaviour functions
		void Start() {
			// The static flag keeps Initialize from running again when this object appears in
			// later scenes.
			if (!bStoreInitialized) {
				bStoreInitialized = true;

				SoomlaStore.Initialize(new GameStoreAssets());
			}
		}
		#endregion
	}
} 
