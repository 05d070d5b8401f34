using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Note: You need to install Android SDK and Import Extra Thirdparty Libraries from Tools -> Google Mobile Ads -> Settings...
/// AdMob implementation of the banner and interstitial ads.
/// </summary>
public class WelmeZoAdmob : Singleton<WelmeZoAdmob>, IAdBase, IBanner, IInterstitial
{
		public string bannerId = "ca-app-pub-0000000000000000/0000000000";
		public string interstitialId = "ca-app-pub-0000000000000000/0000000001";

		private BannerView banner;
		private InterstitialAd interstitial;

		
		void Awake ()
		{
		     
				if (instance != null) {
						DontDestroyOnLoad(this.gameObject);
				}
				// initialize here, as every Awake of a scene runs before any Start that shows the banner
				init ();
		}

		/************* IAdBase Private/Public Methods *************/
		public void init ()
		{
				Debug.Log("[WelmeZo - AdSystem: AdMob] init");
				this.cacheBanner ();
				this.cacheInterstitial ();
		}
		

		/************* IBanner Private/Public Methods *************/
		public void cacheBanner ()
		{
				Debug.Log("[WelmeZo - AdSystem: AdMob] cacheBanner");
				banner = new BannerView (bannerId, AdSize.SmartBanner, AdPosition.Top);
				AdRequest request = new AdRequest.Builder ().Build ();
				banner.LoadAd (request);
				// Loaded but hidden, so the banner stays off-screen until showBanner is called.
				banner.Hide();

		}

		public void showBanner ()
		{
				// banner stays null until cacheBanner runs from Awake.
				if (banner != null) {
						banner.Show ();
						Debug.Log("[WelmeZo - AdSystem: AdMob] showBanner");
				}
		}

		public void hideBanner ()
		{
				banner.Hide ();
				Debug.Log("[WelmeZo - AdSystem: AdMob] hideBanner");
		}

		public void destroyBanner ()
		{
				banner.Destroy ();
				Debug.Log("[WelmeZo - AdSystem: AdMob] destroyBanner");
		}
		
		/************* IInterstitial Private/Public Methods *************/
		public bool isInterstitialReady ()
		{
				// Needs cacheInterstitial to have run first; before that interstitial is null.
				return this.interstitial.IsLoaded ();
		}
		
		public void showInterstitial ()
		{
				if (this.interstitial.IsLoaded ()) {
						Debug.Log("[WelmeZo - AdSystem: AdMob] showInterstitial");
						this.interstitial.Show ();
				}
				// Each interstitial, shown or not loaded (say its load failed), is replaced by a
				// new object with a fresh request, so the next ad starts loading straight away.
				this.cacheInterstitial ();
		}

		public void notifyInterstitialOpened ()
		{

		}
		
		public void notifyInterstitialClosed ()
		{

		}
		
		public void cacheInterstitial ()
		{
				Debug.Log("[WelmeZo - AdSystem: AdMob] cacheInterstitial");

				// release the ad this one replaces
				if (this.interstitial != null)
						this.interstitial.Destroy ();
				this.interstitial = new InterstitialAd (interstitialId);
				AdRequest request = new AdRequest.Builder ().Build ();
				this.interstitial.LoadAd (request);

		}

}
