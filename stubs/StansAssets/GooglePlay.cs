// Stand-in for Stan's Android Native Google Play part: Connect signs in at once and raises
// ActionConnectionResultReceived with success; SubmitScoreById keeps and logs the score and
// raises ActionScoreSubmited with success for that board; the players are the ones a caller
// registers. Only the members the scripts use.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}

public class GooglePlayConnectionResult
{
	public string code = "SUCCESS";

	public bool IsSuccess => code == "SUCCESS";
}

public class GPLeaderBoard
{
	public string Id;
}

public class GP_LeaderboardResult
{
	public bool isSuccess = true;
	public GPLeaderBoard Leaderboard;
}

public class GooglePlayerTemplate
{
	public string playerId;
	public string name;
	public Texture2D icon;
}

public class GPScore
{
	public string PlayerId { get; set; }

	public long LongScore { get; set; }

	public int Rank { get; set; }

	public GooglePlayerTemplate Player => GooglePlayManager.Instance.GetPlayerById(PlayerId);
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState State => Instance.state;

	public void Connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Engine.Log("sign-in", "Google Play connected");
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;

	/// <summary>The signed-in player.</summary>
	public GooglePlayerTemplate player = new GooglePlayerTemplate { playerId = "local", name = "Player" };

	/// <summary>The players known by id.</summary>
	public readonly Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();

	/// <summary>The last score submitted to each leaderboard.</summary>
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public GooglePlayerTemplate GetPlayerById(string playerId) => playerId != null && players.TryGetValue(playerId, out GooglePlayerTemplate p) ? p : null;

	public void SubmitScoreById(string leaderboardId, long score, string tag)
	{
		scores[leaderboardId] = score;
		Engine.Log("score", leaderboardId + " " + score);
		ActionScoreSubmited?.Invoke(new GP_LeaderboardResult { Leaderboard = new GPLeaderBoard { Id = leaderboardId } });
	}
}
