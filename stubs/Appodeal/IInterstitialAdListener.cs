// Stand-in for the Appodeal ad SDK's AppodealAds.Unity.Common.IInterstitialAdListener, written from the game's calls.
namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialShown();
        void onInterstitialClosed();
    }
}
