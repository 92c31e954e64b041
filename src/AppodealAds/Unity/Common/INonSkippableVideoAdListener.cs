/*
 * Callbacks for a non-skippable video ad: loading, showing, finishing and closing, with whether it
 * finished.
 */
namespace AppodealAds.Unity.Common
{
	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed(bool finished);
	}
}
