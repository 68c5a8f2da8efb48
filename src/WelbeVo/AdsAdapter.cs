using UnityEngine;

namespace WelbeVo
{
	/// <summary>
	/// Video features come from separate provider interfaces on the subclasses.
	/// </summary>
	public abstract class AdsAdapter : MonoBehaviour, IAdsAdapter
	{
		public abstract bool IsInitialized { get; }

		public abstract void Initialize();
	}
}
