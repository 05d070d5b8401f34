/// <summary>
/// Banner ad contract that adds show, hide and destroy to init.
/// </summary>
public interface IBanner : IAdBase {

	void showBanner();

	void hideBanner();

	void destroyBanner();
}
