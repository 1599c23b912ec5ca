// Stand-in for the Appodeal ad SDK's AppodealAds.Unity.Api.Appodeal, written from the game's calls.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    /// <summary>
    /// Every ad is ready and shows at once: the listener registered for its type hears loaded,
    /// shown, finished and closed in that order.
    /// </summary>
    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int NON_SKIPPABLE_VIDEO = 128;

        private static IInterstitialAdListener interstitialListener;
        private static INonSkippableVideoAdListener nonSkippableVideoListener;

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener)
        {
            nonSkippableVideoListener = listener;
        }

        public static bool show(int adTypes)
        {
            if ((adTypes & NON_SKIPPABLE_VIDEO) != 0)
            {
                if (nonSkippableVideoListener != null)
                {
                    nonSkippableVideoListener.onNonSkippableVideoLoaded();
                    nonSkippableVideoListener.onNonSkippableVideoShown();
                    nonSkippableVideoListener.onNonSkippableVideoFinished();
                    nonSkippableVideoListener.onNonSkippableVideoClosed(true);
                }
                return true;
            }
            if ((adTypes & INTERSTITIAL) != 0)
            {
                if (interstitialListener != null)
                {
                    interstitialListener.onInterstitialLoaded(false);
                    interstitialListener.onInterstitialShown();
                    interstitialListener.onInterstitialClosed();
                }
                return true;
            }
            return false;
        }
    }
}
