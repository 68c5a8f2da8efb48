/*
 * Ad source offering a skippable video and a check of its readiness.
 */
namespace WelbeVo
{
	public interface ISkippableVideoProvider
	{
		bool IsSkippableVideoReady { get; }

		void ShowSkippableVideo();
	}
}
