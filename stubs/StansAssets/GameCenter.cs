// Stand-in for Stan's iOS Native Game Center part (GameCenterManager and GK_*): a plain sign-in
// and leaderboard service whose players and scores are the ones a caller registers; a challenge
// is logged. Only the members the scripts use.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public enum GK_TimeSpan
{
	TODAY,
	WEEK,
	ALL_TIME
}

public enum GK_CollectionType
{
	GLOBAL,
	FRIENDS
}

public class GK_Player
{
	public string Id { get; set; }

	public string Alias { get; set; }

	public Texture2D SmallPhoto { get; set; }
}

public class GK_Score
{
	public string PlayerId { get; set; }

	public long LongScore { get; set; }

	public int Rank { get; set; }

	public GK_Player Player => GameCenterManager.GetPlayerById(PlayerId);
}

public class GK_Leaderboard
{
	public readonly Dictionary<(GK_TimeSpan, GK_CollectionType), GK_Score> currentPlayerScores = new Dictionary<(GK_TimeSpan, GK_CollectionType), GK_Score>();

	public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection) => currentPlayerScores.TryGetValue((timeSpan, collection), out GK_Score score) ? score : null;
}

public class GK_LeaderboardResult : Result
{
	public GK_Leaderboard Leaderboard { get; }

	public GK_LeaderboardResult(GK_Leaderboard leaderboard) : base(leaderboard != null)
	{
		Leaderboard = leaderboard;
	}
}

public static class GameCenterManager
{
	public static event Action<Result> OnAuthFinished;
	public static event Action<Result> OnScoreSubmitted;
	public static event Action<GK_LeaderboardResult> OnLeadrboardInfoLoaded;

	/// <summary>The players known by id.</summary>
	public static readonly Dictionary<string, GK_Player> Players = new Dictionary<string, GK_Player>();

	/// <summary>The local, signed-in player.</summary>
	public static GK_Player Player { get; set; }

	public static GK_Player GetPlayerById(string playerId) => playerId != null && Players.TryGetValue(playerId, out GK_Player player) ? player : null;

	public static void IssueLeaderboardChallenge(string leaderboardId, string message, string playerId) => Engine.Log("challenge", playerId + " on " + leaderboardId + ": " + message);
}
