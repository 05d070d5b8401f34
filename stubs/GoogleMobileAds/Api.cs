// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): no network; an ad is loaded once it was
// requested, and showing one prints a line with its ad unit id.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize {
		SmartBanner
	}

	public enum AdPosition {
		Top
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		readonly string adUnitId;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public void Show() {
			if (loaded) Debug.Log("banner shown: " + adUnitId);
		}

		public void Hide() {
			if (loaded) Debug.Log("banner hidden: " + adUnitId);
		}

		public void Destroy() {
			loaded = false;
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		//an ad is shown once
		public void Show() {
			if (loaded) Debug.Log("interstitial shown: " + adUnitId);
			loaded = false;
		}

		public void Destroy() {
			loaded = false;
		}
	}
}
