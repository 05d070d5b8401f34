/// <summary>
/// Video ad contract with a readiness check, caching, showing and open/close notifications.
/// </summary>
public interface IVideoAds : IAdBase {
    bool isReadyVideoAds();

    void cacheVideoAds();

    void showVideoAds();

    void notifyVideoInterstitialOpened();

    void notifyVideoInterstitialClosed();
}
