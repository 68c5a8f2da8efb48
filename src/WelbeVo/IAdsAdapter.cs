namespace WelbeVo
{
	/// <summary>
	/// An ads network that AdsManager initializes; the ad types it shows come from the provider interfaces.
	/// </summary>
	public interface IAdsAdapter
	{
		bool IsInitialized { get; }

		void Initialize();
	}
}
