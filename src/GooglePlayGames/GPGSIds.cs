/*
 * Holds achievement and leaderboard identifiers as named constants, so callers use a constant name
 * instead of repeating the literal string.
 */
namespace GooglePlayGames
{
    public static class GPGSIds
    {
        /// <summary>
        /// The first five constants are achievements and the last five are leaderboards; renaming a
        /// constant changes only its C# name, not the string it holds.
        /// </summary>
        public const string achievement_rookie = "ACHIEVEMENT_ROOKIE_ID";
        public const string achievement_card_shark = "ACHIEVEMENT_CARD_SHARK_ID";
        public const string achievement_that_still_counts_right = "ACHIEVEMENT_THAT_STILL_COUNTS_RIGHT_ID";
        public const string achievement_at_the_buzzer = "ACHIEVEMENT_AT_THE_BUZZER_ID";
        public const string achievement_swagged_out = "ACHIEVEMENT_SWAGGED_OUT_ID";
        public const string leaderboard_streak = "LEADERBOARD_STREAK_ID";
        public const string leaderboard_timed = "LEADERBOARD_TIMED_ID";
        public const string leaderboard_trick_shot = "LEADERBOARD_TRICK_SHOT_ID";
        public const string leaderboard_knockout_high_score = "LEADERBOARD_KNOCKOUT_HIGH_SCORE_ID";
        public const string leaderboard_knockout_victory_margin = "LEADERBOARD_KNOCKOUT_VICTORY_MARGIN_ID";
    }
}
