// Stand-in for the Appodeal ad SDK's Unity API. No network: initialize marks the ad types loaded,
// and show plays a loaded ad at once by calling the registered listener's callbacks in order.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_TOP = 4;
        public const int BANNER_VIEW = 8;
        public const int REWARDED_VIDEO = 16;

        static int loaded;
        static IBannerAdListener bannerListener;
        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener rewardedVideoListener;

        public static void initialize(string appKey, int adTypes)
        {
            loaded |= adTypes;
        }

        public static bool isLoaded(int adTypes)
        {
            return adTypes != 0 && (loaded & adTypes) == adTypes;
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static void show(int adTypes)
        {
            show(adTypes, "default");
        }

        /// <summary>Does nothing unless every type asked for is loaded.</summary>
        public static void show(int adTypes, string placement)
        {
            if (!isLoaded(adTypes))
                return;
            if ((adTypes & (BANNER | BANNER_TOP | BANNER_VIEW)) != 0)
                bannerListener?.onBannerShown();
            if ((adTypes & INTERSTITIAL) != 0 && interstitialListener != null)
            {
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
            }
            if ((adTypes & REWARDED_VIDEO) != 0 && rewardedVideoListener != null)
            {
                rewardedVideoListener.onRewardedVideoShown();
                rewardedVideoListener.onRewardedVideoFinished(1, placement);
                rewardedVideoListener.onRewardedVideoClosed(true);
            }
        }

        /// <summary>
        /// The y and x positions are ignored here, whereas the SDK places the banner view at them.
        /// </summary>
        public static void showBannerView(int y, int x, string placement)
        {
            show(BANNER_VIEW, placement);
        }

        /// <summary>
        /// Does nothing here, so nothing is hidden and no listener is called; the SDK takes the
        /// banner off the screen.
        /// </summary>
        public static void hide(int adTypes)
        {
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void disableWriteExternalStoragePermissionCheck()
        {
        }

        public static void disableNetwork(string network)
        {
        }

        public static void setTabletBanners(bool value)
        {
        }

        public static void setSmartBanners(bool value)
        {
        }
    }
}
