// Stand-ins for Unity's ads and Google's mobile ads: no ad network is asked; an ad that shows prints
// one line, starting with "Ad:".
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () => true;
		public static void Show () => Console.WriteLine ("Ad: a Unity video ad shows");
	}
}

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddKeyword (string keyword) => this;
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition { Top }

	public class BannerView {
		readonly string id;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize size, AdPosition position) {
			id = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) => Console.WriteLine ($"Ad: banner {id} shows at the {position}");
		public void Destroy () => Console.WriteLine ($"Banner {id} is taken down");
	}

	public class InterstitialAd {
		readonly string id;
		bool loaded;

		public InterstitialAd (string adUnitId) { id = adUnitId; }
		public void LoadAd (AdRequest request) => loaded = true;
		public bool IsLoaded () => loaded;
		/// <summary>An interstitial shows once; it must be loaded again before it can show again.</summary>
		public void Show () {
			loaded = false;
			Console.WriteLine ($"Ad: interstitial {id} shows");
		}
	}
}
