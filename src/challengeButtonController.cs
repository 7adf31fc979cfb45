using UnityEngine;

/// <summary>
/// Leaderboard row button that challenges another player to beat their score. Set the fields,
/// then call Setup to show the button.
/// </summary>
public class challengeButtonController : MonoBehaviour
{
	public string playerId;
	public string leaderboardId;
	public int score;
	public string[] cards;
	public bool isNormal;

	public void Setup()
	{
		gameObject.SetActive(true);
		GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
		GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "SendChallenge";
	}

	void SendChallenge()
	{
		string mode = isNormal ? I2.Loc.ScriptLocalization.Get("challenge.normal") : I2.Loc.ScriptLocalization.Get("challenge.constructed");
		string message = mode + " " + score + " " + I2.Loc.ScriptLocalization.Get("game.gold") + ": " + string.Join(", ", cards);

		GameCenterManager.IssueLeaderboardChallenge(leaderboardId, message, playerId);
	}
}
