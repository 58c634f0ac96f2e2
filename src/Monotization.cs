using System.Collections.Generic;
using UnityEngine;

namespace lansaLor {
	public static class Monotization {
		static List<IAds> networks;

		/// <summary>Made and loaded on first use, in AdsConfig's order of preference.</summary>
		static List<IAds> Networks () {
			if (networks == null) {
				networks = new List<IAds> ();
				foreach (NetworkType type in AdsConfig.NetWorks ()) {
					networks.Add (NetworkFactory.Network (type, null));
				}
				LoadAds ();
			}
			return networks;
		}

		public static void LoadAds () {
			foreach (IAds ad in Networks ()) {
				ad.LoadAd ();
			}
		}

		/// <summary>
		/// Shows one ad, from the first network that has one loaded; none once remove_ads is bought.
		/// Every ad here is an interstitial.
		/// </summary>
		public static void ShowAds (bool interstitial) {
			if (PlayerPrefs.GetInt ("ShowAds", 1) == 0) return;
			foreach (IAds ad in Networks ()) {
				if (ad.ShowAd ()) return;
			}
		}
	}
}
