/*
 * Fills one Google Play leaderboard row from score using the same digit layout as the Game Center
 * row. It shows the rank, a crown only for rank 1, the gold from digits 1-3 and five cards from
 * the following three-digit groups. It removes userIcon unless the score belongs to the local
 * player, then CoDisplayPlayerInfo shows the photo and name.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;


public class trophyListItemControllerAndroid : MonoBehaviour {

	public GPScore score;
	public GPCollectionType selectedType;
	public string selectedLeaderBoard;
    public bool isFriend;
	
	public void Display () {
		
		// No commas are removed here; the string must still have at least 19 digits for the
		// Substring calls below.
		string sc = score.LongScore.ToString();
		
		TMPro.TMP_Text userRank = gameObject.transform.Find("userRank").gameObject.GetComponent<TMPro.TMP_Text>();		
		userRank.SetText(score.Rank.ToString());

		
		GameObject userCrown = gameObject.transform.Find("userCrown").gameObject;
		if (score.Rank != 1) {
			userCrown.SetActive(false);	
		}
		
		TMPro.TMP_Text userScore = gameObject.transform.Find("userGold").gameObject.GetComponent<TMPro.TMP_Text>();
		userScore.SetText(int.Parse(sc.Substring(1,3)).ToString());
		
		GameObject cardIcon1 = gameObject.transform.Find("cardIcon1").gameObject;
		cardIcon1.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(sc.Substring(4,3))]);
		
		GameObject cardIcon2 = gameObject.transform.Find("cardIcon2").gameObject;
		cardIcon2.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(sc.Substring(7,3))]);
		
		GameObject cardIcon3 = gameObject.transform.Find("cardIcon3").gameObject;
		cardIcon3.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(sc.Substring(10,3))]);
		
		GameObject cardIcon4 = gameObject.transform.Find("cardIcon4").gameObject;
		cardIcon4.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(sc.Substring(13,3))]);
		
		GameObject cardIcon5 = gameObject.transform.Find("cardIcon5").gameObject;
		cardIcon5.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(sc.Substring(16,3))]);	
		
		if (score.PlayerId != GooglePlayManager.Instance.player.playerId) {
			GameObject userIcon = gameObject.transform.Find("userIcon").gameObject;
			Destroy(userIcon);
		}	
		
		StartCoroutine(CoDisplayPlayerInfo());
	}

	IEnumerator CoDisplayPlayerInfo() {
		// Unlike the Game Center rows, this loop does not look the player up again; it only waits,
		// frame by frame, until score.Player becomes non-null.
		while(score.Player == null) {
			yield return null;
		}
		if (score.Player.icon != null) {
			gameObject.transform.Find("userImg").gameObject.GetComponent<userImageControllerAndroid>().ShowImage(score.Player);
		}
		TMPro.TMP_Text userName = gameObject.transform.Find("userName").gameObject.GetComponent<TMPro.TMP_Text>();
		string playerName = score.Player.name;
		// Strips characters other than ASCII letters, digits and whitespace from the displayed
		// name.
		string newUsername = Regex.Replace(playerName, @"[^0-9a-zA-Z\s]+","");
		userName.SetText(newUsername);
		
		
	}
}
