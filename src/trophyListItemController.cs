/*
 * Fills one Game Center leaderboard row from score, decoding the gold and five card icons from the
 * digits of its LongScore. Display sets the rank, crown, gold and cards, removes userIcon for rows
 * that don't belong to the local player, then starts CoDisplayPlayerInfo. That coroutine polls
 * until the player is known before showing the photo and name. OnLeadrboardInfoLoaded decodes the
 * current player's friends score the same way to set up the challengeButton child.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;


public class trophyListItemController : MonoBehaviour {

	public GK_Player player;	
	public GK_Score score;
	public GK_CollectionType selectedType;
	public string selectedLeaderBoard;
    public bool isFriend;
	
	public void Display () {
		player = GameCenterManager.GetPlayerById(score.PlayerId);
		string sc = score.LongScore.ToString();
		// The layout read below needs at least 19 digits. Digit 0 is skipped, digits 1-3 give the
		// gold, and 4-6, 7-9, 10-12, 13-15 and 16-18 index specialCardTypes.cardTypes. Example:
		// 1045001002003004005 shows 45 with cards 1 to 5.
		string cleanScore = sc.Replace(",",string.Empty);
		
		TMPro.TMP_Text userRank = gameObject.transform.Find("userRank").gameObject.GetComponent<TMPro.TMP_Text>();		
		userRank.SetText(score.Rank.ToString());

		
		GameObject userCrown = gameObject.transform.Find("userCrown").gameObject;
		// The crown child stays active only for rank 1.
		if (score.Rank != 1) {
			userCrown.SetActive(false);	
		}
		
		TMPro.TMP_Text userScore = gameObject.transform.Find("userGold").gameObject.GetComponent<TMPro.TMP_Text>();
		userScore.SetText(int.Parse(cleanScore.Substring(1,3)).ToString());
		
		GameObject cardIcon1 = gameObject.transform.Find("cardIcon1").gameObject;
		cardIcon1.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(cleanScore.Substring(4,3))]);
		
		GameObject cardIcon2 = gameObject.transform.Find("cardIcon2").gameObject;
		cardIcon2.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(cleanScore.Substring(7,3))]);
		
		GameObject cardIcon3 = gameObject.transform.Find("cardIcon3").gameObject;
		cardIcon3.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(cleanScore.Substring(10,3))]);
		
		GameObject cardIcon4 = gameObject.transform.Find("cardIcon4").gameObject;
		cardIcon4.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(cleanScore.Substring(13,3))]);
		
		GameObject cardIcon5 = gameObject.transform.Find("cardIcon5").gameObject;
		cardIcon5.GetComponent<tk2dSprite>().SetSprite(specialCardTypes.cardTypes[int.Parse(cleanScore.Substring(16,3))]);	
		
		if (score.PlayerId != GameCenterManager.Player.Id) {
			GameObject userIcon = gameObject.transform.Find("userIcon").gameObject;
			Destroy(userIcon);
		}	
		
		StartCoroutine(CoDisplayPlayerInfo());
	}
	
	void OnLeadrboardInfoLoaded(GK_LeaderboardResult result) {
		
		
		// Unsubscribes first, so the handler runs once per subscription.
		GameCenterManager.OnLeadrboardInfoLoaded -= OnLeadrboardInfoLoaded;
		print ("request leader board info done");
		if(result.IsSucceeded) {
			print ("get info");
			
			// Reads the local player's all-time friends score, not this row's score, and decodes
			// it with the same digit layout.
			GK_Score s = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.FRIENDS);
			string sc = s.LongScore.ToString();
			print(sc);
			print(s.Player.Alias);

			GameObject challengeButton = gameObject.transform.Find("challengeButton").gameObject;
			
			challengeButton.GetComponent<challengeButtonController>().playerId = s.PlayerId;
			challengeButton.GetComponent<challengeButtonController>().leaderboardId = selectedLeaderBoard;
			
			challengeButton.GetComponent<challengeButtonController>().score = int.Parse(sc.Substring(1,3));
			
			challengeButton.GetComponent<challengeButtonController>().cards = new string[] {I2.Loc.ScriptLocalization.Get("cardtype."+specialCardTypes.cardTypes[int.Parse(sc.Substring(4,3))]),
				I2.Loc.ScriptLocalization.Get("cardtype."+specialCardTypes.cardTypes[int.Parse(sc.Substring(7,3))]),
				I2.Loc.ScriptLocalization.Get("cardtype."+specialCardTypes.cardTypes[int.Parse(sc.Substring(10,3))]),
				I2.Loc.ScriptLocalization.Get("cardtype."+specialCardTypes.cardTypes[int.Parse(sc.Substring(13,3))]),
				I2.Loc.ScriptLocalization.Get("cardtype."+specialCardTypes.cardTypes[int.Parse(sc.Substring(16,3))])
			};
			// isNormal is true only for the goldNormalMode leaderboard; Setup runs last so it sees
			// every field set above.
			if(selectedLeaderBoard == "goldNormalMode") {
				challengeButton.GetComponent<challengeButtonController>().isNormal = true;
			} else {
				challengeButton.GetComponent<challengeButtonController>().isNormal = false;
			}
			
			challengeButton.GetComponent<challengeButtonController>().Setup();
		}
	}
	
	IEnumerator CoDisplayPlayerInfo() {
		// Looks the player up again each frame until it is known.
		while(player == null) {
			yield return null;
			player = GameCenterManager.GetPlayerById(score.PlayerId);
		}
		// A missing photo leaves userImg empty, but the name is still set.
		if (player.SmallPhoto != null) {
			gameObject.transform.Find("userImg").gameObject.GetComponent<userImageController>().ShowImage(player);
		}
		TMPro.TMP_Text userName = gameObject.transform.Find("userName").gameObject.GetComponent<TMPro.TMP_Text>();
		string playerName = player.Alias;
		// Drops every run of characters other than ASCII letters, digits and whitespace, so
		// Ab_c-1! becomes Abc1.
		string newUsername = Regex.Replace(playerName, @"[^0-9a-zA-Z\s]+","");
		userName.SetText(newUsername);
		
		
	}
}
