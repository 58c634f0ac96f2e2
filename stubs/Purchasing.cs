// Stand-in for the app store's billing service: it charges nobody, so every purchase answers unpaid.
namespace UnityEngine.Purchasing {
	public static class Billing {
		/// <summary>Only a test sets this, to have the store answer paid.</summary>
		internal static bool paid;

		public static void Purchase (string productId, System.Action<bool, string> onPurchased) {
			onPurchased (paid, productId);
		}
	}
}
