/*
 * Fills one Game Center leaderboard row for a streak board. It shows the rank, a crown only for
 * rank 1, and the whole score between the localized result.depth and result.complete texts.
 * userIcon is removed unless the row is the local player's. CoDisplayPlayerInfo polls
 * GameCenterManager each frame until the player is found, then shows the photo and cleaned name.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;


public class trophyListItemStreakController : MonoBehaviour {

	public GK_Player player;	
	public GK_Score score;
	public GK_CollectionType selectedType;
	public string selectedLeaderBoard;
    public bool isFriend;
	
	public void Display () {
		
		player = GameCenterManager.GetPlayerById(score.PlayerId);
		print (player);
		string sc = score.LongScore.ToString();
		// Unlike the gold rows, the score is shown whole rather than split into digit groups, so
		// any length works.
		string cleanScore = sc.Replace(",",string.Empty);
		
		print (cleanScore);
		
		TMPro.TMP_Text userRank = gameObject.transform.Find("userRank").gameObject.GetComponent<TMPro.TMP_Text>();		
		userRank.SetText(score.Rank.ToString());
		
		GameObject userCrown = gameObject.transform.Find("userCrown").gameObject;
		if (score.Rank != 1) {
			userCrown.SetActive(false);	
		}
		
		TMPro.TMP_Text userScore = gameObject.transform.Find("userGold").gameObject.GetComponent<TMPro.TMP_Text>();
		
		userScore.SetText(I2.Loc.ScriptLocalization.Get("result.depth")+" "+cleanScore+" "+I2.Loc.ScriptLocalization.Get("result.complete"));
		

		
		if (score.PlayerId != GameCenterManager.Player.Id) {
			GameObject userIcon = gameObject.transform.Find("userIcon").gameObject;
			Destroy(userIcon);		
		}	
		
		StartCoroutine(CoDisplayPlayerInfo());
	}
	
	IEnumerator CoDisplayPlayerInfo() {
		// Looks the player up again each frame until it is known.
		while(player == null) {
			yield return null;
			player = GameCenterManager.GetPlayerById(score.PlayerId);
		}
		if (player.SmallPhoto != null) {
			gameObject.transform.Find("userImg").gameObject.GetComponent<userImageController>().ShowImage(player);
		}
		TMPro.TMP_Text userName = gameObject.transform.Find("userName").gameObject.GetComponent<TMPro.TMP_Text>();
		string playerName = player.Alias;
		// Removes characters other than ASCII letters, digits and whitespace.
		string newUsername = Regex.Replace(playerName, @"[^0-9a-zA-Z\s]+","");
		userName.SetText(newUsername);
		
		
	}
}
