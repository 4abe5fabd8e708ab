/*
 * Holds leaderboard IDs per platform; SocialServicesContainer reports scores to the Android one.
 */
using UnityEngine;

public static class LeaderboardsIDcontainer
{
	public static string LEADERBOARD_ID_ANDROID = "YOUR_LEADERBOARD_ID";
	public static string LEADERBOARD_ID_IOS = "YOUR_LEADERBOARD_ID";
}
