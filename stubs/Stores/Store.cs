// Stand-in for an app store's billing (Stores.Store): it always answers unpaid; only a test's own call may make one purchase succeed.
using System;
using System.Collections.Generic;

namespace Stores
{
	public static class Store
	{
		static readonly HashSet<string> products = new HashSet<string>();

		public static bool IsInitialized { get; private set; }

		// Set by a test: the next purchase of a known product is paid, then the flag resets.
		public static bool SucceedNextPurchase;

		public static void Initialize(IEnumerable<string> productIds, Action onInitialized)
		{
			products.UnionWith(productIds);
			IsInitialized = true;
			if (onInitialized != null) onInitialized();
		}

		public static void Purchase(string productId, Action<string, bool> onResult)
		{
			bool paid = SucceedNextPurchase && IsInitialized && products.Contains(productId);
			SucceedNextPurchase = false;
			onResult(productId, paid);
		}
	}
}
