/*
 * Callbacks a banner ad source raises for loading, showing and clicks.
 */
namespace AppodealAds.Unity.Common
{
	public interface IBannerAdListener
	{
		void onBannerLoaded(bool isPrecache);
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}
}
