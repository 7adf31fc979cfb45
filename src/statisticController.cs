/*
 * A stats panel that reads the counters statisticTracker writes to ObscuredPrefs and shows them as
 * localized text, then slides itself in with smoke effects and slides out when closed. Awake wires
 * the close button, fills every field and starts CoDisplay. The button calls Close, which runs
 * CoClose; that re-enables colliders on objects tagged button and on btnSettings before destroying
 * the panel.
 */
using UnityEngine;
using System.Collections;

public class statisticController : MonoBehaviour
{	
	public GameObject btnClose;
	public GameObject topText;
	public GameObject gamesPlayed;
	public GameObject gamesRatio;
	public GameObject normalPlayed;
	public GameObject normalRatio;
	public GameObject constructedPlayed;
	public GameObject constructedRatio;
	public GameObject dailyPlayed;
	public GameObject dailyRatio;
	public GameObject longestStreak;
	
	void Awake () 
	{
		// A click on btnClose sends the message Close to this object.
		btnClose.GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
		btnClose.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "Close";
		
		topText.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("statistic.topText");
		
		gameObject.name = "statisticMenu";
				
		// The three arrays are parallel: index t of types picks the prefs keys, and the same index
		// picks the text objects, so their orders must match.
		string[] types = {"total","normal","constructed","daily"};
		GameObject[] playedArray = {gamesPlayed,normalPlayed,constructedPlayed,dailyPlayed};
		GameObject[] ratioArray = {gamesRatio,normalRatio,constructedRatio,dailyRatio};
		
		for (int t = 0; t < types.Length; t++) {
			string tex = I2.Loc.ScriptLocalization.Get("statistic."+types[t]+"Played")+" "+(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesPlayed")+" ("+CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesWon")+"/"+CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesLost")+")");
			playedArray[t].GetComponent<TMPro.TMP_Text>().text = tex;
			int win = 0;
			int lose = 0;
			// With zero games played, both percentages stay 0 and no division happens. Example: 7
			// played, 5 won and 2 lost give 71 and 29, shown as 71/29.
			if(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesPlayed") > 0) {
				win = Mathf.RoundToInt(((float)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesWon")/(float)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesPlayed"))*100);
				lose = Mathf.RoundToInt(((float)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesLost")/(float)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(types[t]+"GamesPlayed"))*100);
				
			}
			string ratio = I2.Loc.ScriptLocalization.Get("statistic.gamesRatio")+" "+win+"/"+lose;
			ratioArray[t].GetComponent<TMPro.TMP_Text>().text = ratio;
			
		}
		
		longestStreak.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("statistic.longestStreak")+" "+CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("longestStreak");
		
		StartCoroutine(CoDisplay());		
	}
	
	private IEnumerator CoDisplay () {
				
		AudioController.Play("menuAppear");		
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", "easeOutBounce", "time", 1.0f));
		
		yield return new WaitForSeconds(0.4f);
		
		// Spawns two puffs 0.4 s apart, one near x -300 and one near x 300. Each is shifted by an
		// integer in [-200, 200), parented to the object named UI, and drawn 14 sorting orders
		// above this panel.
		for (int i = 0; i < 2; i++) {
			GameObject smokePuff = Instantiate(Resources.Load("smokePuffFx")) as GameObject;
			smokePuff.transform.parent = GameObject.Find("UI").transform;
			float x = -300;
			if(i == 1) {
				x = 300;
			}
			smokePuff.transform.localPosition = new Vector3(x+Random.Range(-200,200), -1800, 1);
			smokePuff.transform.localScale = new Vector3(1, 1, 1);
			
			smokePuff.GetComponent<SortingLayerExposed>().order = gameObject.GetComponent<tk2dSlicedSprite>().SortingOrder+14;
			smokePuff.GetComponent<SortingLayerExposed>().UpdateOrder();
			
			yield return new WaitForSeconds(0.4f);
		}
	}	
	
	public void Close () {
		StartCoroutine(CoClose());
	}
	
	private IEnumerator CoClose () {		
		iTween.MoveTo(gameObject, iTween.Hash("y", 1845, "islocal", true, "easeType", "easeOutQuad", "time", 0.4f));
		// Colliders on tagged buttons come back as the panel starts to leave; btnSettings is
		// handled separately after the slide.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("button");
		foreach (GameObject n in buttons)
		{ 
			n.GetComponent<BoxCollider>().enabled = true;
		}
		
		yield return new WaitForSeconds(0.4f);
		
		GameObject btnSettings = GameObject.Find("btnSettings");
		btnSettings.GetComponent<BoxCollider>().enabled = true;
		btnSettings.GetComponent<batController>().Idle();
		Destroy(gameObject);		
	}
}
