/*
 * Ad source offering an interstitial and a check of its readiness.
 */
namespace WelbeVo
{
	public interface IInterstitialProvider
	{
		bool IsInterstitialReady { get; }

		void ShowInterstitial();
	}
}
