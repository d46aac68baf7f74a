/*
 * Holds constant string IDs for one leaderboard and one achievement.
 */
using UnityEngine;

public static class GPGSIds
{
	public const string leaderboard_small_ball_scoreboard = "LEADERBOARD_ID_PLACEHOLDER";
	public const string achievement_10 = "ACHIEVEMENT_ID_PLACEHOLDER";
}
