namespace WelbeVo
{
    /// <summary>
    /// A player's score in a leaderboard.
    /// </summary>
    public interface ILeaderboardsScore
    {
        string LeaderboardIdentifier { get; }
        int Rank { get; }
        string PlayerName { get; }
        int Score { get; }
    }
}
