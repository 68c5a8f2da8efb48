// Stand-in for Google Play Games: the UnityEngine.SocialPlatforms interfaces of the signed-in user and the scores that
// PlayGamesPlatform hands out.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
		string userID { get; }
		int rank { get; }
	}
}
