namespace WelbeVo
{
    /// <summary>
    /// Class that models a Score object. A Score object is a player data attached to his score such as name and
    /// obtained score value. Score Objects are used to list the top scores and check the current player score
    /// from leaderboards.
    /// </summary>
    public class LeaderboardsScore : ILeaderboardsScore
    {
        //-----------------------------------------------------------------------------------------------------------------
        // Fields & Properties
        //-----------------------------------------------------------------------------------------------------------------

        private readonly string leaderboardIdentifier;

        /// <summary>
        /// The identifier of the leaderboard where this score belongs.
        /// </summary>
        public string LeaderboardIdentifier
        {
            get
            {
                return leaderboardIdentifier;
            }
        }

        /// <summary>
        /// Stored as given; this class does not check that it starts at 1.
        /// </summary>
        private readonly int rank;

        /// <summary>
        /// The rank number starting with 1.
        /// </summary>
        public int Rank
        {
            get
            {
                return rank;
            }
        }

        /// <summary>
        /// The Google Play adapter fills this with the platform user identifier, not a display
        /// name.
        /// </summary>
        private readonly string playerName;

        /// <summary>
        /// The name of the player.
        /// </summary>
        public string PlayerName
        {
            get
            {
                return playerName;
            }
        }

        /// <summary>
        /// Already narrowed to int by the caller, so platform values outside the int range arrive
        /// wrapped.
        /// </summary>
        private readonly int score;

        /// <summary>
        /// The stored score value.
        /// </summary>
        public int Score
        {
            get
            {
                return score;
            }
        }


        //-----------------------------------------------------------------------------------------------------------------
        // Constructors
        //-----------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="WelbeVo.LeaderboardsScore"/> class.
        /// </summary>
        /// <param name="leaderboardIdentifier">The leaderboard identifier.</param>
        /// <param name="rank">The rank number starting with 1.</param>
        /// <param name="playerName">The name of the player.</param>
        /// <param name="score">The score value.</param>
        public LeaderboardsScore(string leaderboardIdentifier, int rank, string playerName, int score)
        {
            // All fields are readonly, so a score never changes after construction. Null strings
            // are stored as given.
            this.leaderboardIdentifier = leaderboardIdentifier;
            this.rank = rank;
            this.playerName = playerName;
            this.score = score;
        }
    }
}
