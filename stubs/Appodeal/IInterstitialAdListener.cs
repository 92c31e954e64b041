// Stand-in for the Appodeal SDK's interstitial listener: the callbacks AdManager implements.
namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded(bool isPrecache);
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClicked();
		void onInterstitialClosed();
	}
}
