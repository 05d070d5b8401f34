/// <summary>
/// Interstitial ad contract with a readiness check, show, and open/close notification hooks.
/// </summary>
public interface IInterstitial : IAdBase {
	bool isInterstitialReady();

	void showInterstitial();

	void notifyInterstitialOpened();

	void notifyInterstitialClosed();
}
