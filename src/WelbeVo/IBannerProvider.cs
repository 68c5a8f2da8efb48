/*
 * Ad source whose banner can be checked, shown and hidden.
 */
namespace WelbeVo
{
	public interface IBannerProvider
	{
		bool IsBannerReady { get; }

		void ShowBanner();
		void HideBanner();
	}
}
