/*
 * The Google Play counterpart of the streak row: rank, a crown only for rank 1, and the raw score
 * framed by the localized result.depth and result.complete texts. The player is looked up through
 * GooglePlayManager in Display, and again each frame in CoDisplayPlayerInfo until found. userIcon
 * is removed unless the score belongs to the local player.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;


public class trophyListItemStreakControllerAndroid : MonoBehaviour {

	public GooglePlayerTemplate player;
	public GPScore score;
	public GPCollectionType selectedType;
	public string selectedLeaderBoard;
    public bool isFriend;
	
	public void Display () {
		
		// A null result is retried by the coroutine; the prints here are debug output.
		player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
		print (player);
		string sc = score.LongScore.ToString();
		
		print (sc);
		
		TMPro.TMP_Text userRank = gameObject.transform.Find("userRank").gameObject.GetComponent<TMPro.TMP_Text>();		
		userRank.SetText(score.Rank.ToString());
		
		GameObject userCrown = gameObject.transform.Find("userCrown").gameObject;
		if (score.Rank != 1) {
			userCrown.SetActive(false);	
		}
		
		TMPro.TMP_Text userScore = gameObject.transform.Find("userGold").gameObject.GetComponent<TMPro.TMP_Text>();
		
		userScore.SetText(I2.Loc.ScriptLocalization.Get("result.depth")+" "+sc+" "+I2.Loc.ScriptLocalization.Get("result.complete"));
		

		
		if (score.PlayerId != GooglePlayManager.Instance.player.playerId) {
			GameObject userIcon = gameObject.transform.Find("userIcon").gameObject;
			Destroy(userIcon);		
		}	
		
		StartCoroutine(CoDisplayPlayerInfo());
	}
	
	IEnumerator CoDisplayPlayerInfo() {
		// Looks the player up again each frame until it is known.
		while(player == null) {
			yield return null;
			player = GooglePlayManager.Instance.GetPlayerById(score.PlayerId);
		}
		// Without an icon no image sprite is created, but the name is still shown.
		if (player.icon != null) {
			gameObject.transform.Find("userImg").gameObject.GetComponent<userImageControllerAndroid>().ShowImage(player);
		}
		TMPro.TMP_Text userName = gameObject.transform.Find("userName").gameObject.GetComponent<TMPro.TMP_Text>();
		string playerName = player.name;
		// Same character filter as the other rows.
		string newUsername = Regex.Replace(playerName, @"[^0-9a-zA-Z\s]+","");
		userName.SetText(newUsername);
		
		
	}
}
