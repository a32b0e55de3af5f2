/// This is an auto-generated file containing Google Play Games Services constants.
/// Developers should NOT modify this file manually as any change will be lost.
public static class GPGSIds {
    /// <summary>
    /// The kind of id AddScoreToLeaderBoard expects as leaderboardId.
    /// </summary>
    public const string leaderboard_test_1 = "LEADERBOARD_ID_PLACEHOLDER";
    public const string achievement_test_1 = "ACHIEVEMENT_ID_PLACEHOLDER";
}
