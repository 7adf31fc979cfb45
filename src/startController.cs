/*
 * Drives the title screen. Start creates the shared audio objects if they are absent, wires each
 * menu button to a handler on this object by name, and gates modes behind unlock counts and win
 * totals read from ObscuredPrefs. It then either plays a tavern camera intro or jumps straight to
 * the final layout. The slide, the tap-triggered CoSkipIntro and the no-intro path all unload
 * unused assets and call CheckConnectionToMasterServer, which fetches the server message, checks
 * daily results and syncs stored leaderboard scores. Button handlers record choices such as
 * gameMode in prefs and hand scene changes to CoLoadSceneGame.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Extensions;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Common.Pattern;

public class startController : MonoBehaviour
{
	/// <summary>
	/// Modes with a requirement come in pairs: the live button and a Locked twin. When the
	/// requirement is unmet, Start deactivates the live one and activates the twin, and each twin
	/// opens the locked menu for its mode.
	/// </summary>
	public GameObject btnNormal;
	public GameObject btnConstructed;
	public GameObject btnConstructedLocked;
	public GameObject btnShop;
	public GameObject btnSettings;
	public GameObject btnTrophy;
	public GameObject btnPlay;
	public GameObject btnDaily;
	public GameObject btnDailyLocked;
	public GameObject btnQuests;
	public GameObject btnDungeonBuilder;
	public GameObject btnDungeonBuilderLocked;
	public GameObject btnDelve;
	public GameObject btnDelveLocked;
	public GameObject tavern;
	public GameObject gameCamera;
	public GameObject foxShadow;
	public GameObject lizzardShadow;
	public GameObject chairs;
	public GameObject fadeIn;
	public Transform smoke4;
	public Transform chairsFront;
	public GameObject unlockKeyIcon;
	public GameObject textScores;
	public GameObject textGold;
	public GameObject textGoldShadow;
	public Material textGoldMatiPhoneX;
	public GameObject Scaler;
	public TMP_Text goldInfoText;
	public TMP_Text constructedButtonText;
	public TMP_Text constructedLockedButtonText;
	public TMP_Text delveButtonText;
	public TMP_Text delveLockedButtonText;
	public TMP_Text normalButtonText;
	public TMP_Text trophyButtonText;
	public TMP_Text collectionButtonText;
	public TMP_Text playButtonText;
	public TMP_Text dailyButtonText;
	public TMP_Text dailyLockedButtonText;
	public TMP_Text questButtonText;
	public TMP_Text builderButtonText;
	public TMP_Text builderLockedButtonText;
	
	/// <summary>
	/// Set true only when the intro animation starts. It is cleared by the first tap or when the
	/// slide's final pan begins (about 7 s in), so the intro can be skipped at most once and never
	/// after the camera starts its last move.
	/// </summary>
	private bool canSkipIntro = false;
	/// <summary>
	/// Holds the mode, "normal" or "constructed", whose leaderboard submit is pending, so
	/// OnScoreSubmitedAndroid marks the matching "lastHighscoreSynchedAndroid" flag.
	/// </summary>
	private string scoreType = string.Empty;
	
	/// <summary>
	/// Started by name so CoSkipIntro can stop it with StopCoroutine(string). After 65 s it
	/// cross-fades from the intro track to the tavern ambience, but only if music is on at that
	/// moment.
	/// </summary>
	IEnumerator CoStopIntro()
	{
		yield return new WaitForSeconds (65f);

		if (ObscuredPrefs.GetBool("music"))
		{
			GameObject.Find("Intro").GetComponent<sharedAudio>().FadeOut();
			GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeIn();
		}
	}
	
	void Start()
	{
		// Each shared audio object is created from Resources only when no object of that name
		// exists, so the scene never holds two. The clone is renamed because Instantiate appends
		// "(Clone)", and later GameObject.Find calls look up the plain name.
		if(!GameObject.Find ("Intro"))
		{
			GameObject obj = GameObject.Instantiate(Resources.Load ("Intro")) as GameObject;
			obj.name = "Intro";
		}
		
		if(!GameObject.Find ("TaverneAtmo"))
		{
			GameObject obj = GameObject.Instantiate(Resources.Load ("TaverneAtmo")) as GameObject;
			obj.name ="TaverneAtmo";
		}
		
		if(!GameObject.Find ("MusicGame"))
		{
			GameObject obj = GameObject.Instantiate(Resources.Load ("MusicGame")) as GameObject;
			obj.name ="MusicGame";
		}
		
		if(!GameObject.Find ("MusicTrader"))
		{
			GameObject obj = GameObject.Instantiate(Resources.Load ("MusicTrader")) as GameObject;
			obj.name ="MusicTrader";
		}

		// With the start animation on, the intro track plays and CoStopIntro later cross-fades to
		// the tavern ambience; otherwise the ambience starts right away. Either plays only with music on.
		if (ObscuredPrefs.GetBool("startAnimation"))
		{
			if (ObscuredPrefs.GetBool("music"))
			{
				GameObject.Find("Intro").GetComponent<sharedAudio>().Play();
			}
			StartCoroutine("CoStopIntro");
		}
		else if (ObscuredPrefs.GetBool("music"))
		{
			GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeIn();
		}

		// When clicked, tk2dUIItem invokes the named method on sendMessageTarget by message, which
		// is how private handlers such as StartNormal get called. A handler renamed without
		// updating these strings is no longer reached.
		btnNormal.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
		btnNormal.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartNormal";


		// Constructed needs a count of three from GetAmountOfSpecialCardsUnlocked, which already
		// subtracts five, so eight "1" entries must be stored.
		if(GetAmountOfSpecialCardsUnlocked() >= 3)
		{
			btnConstructed.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnConstructed.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartConstructed";
		}
		else
		{
			btnConstructed.SetActive(false);
			btnConstructedLocked.SetActive(true);
			btnConstructedLocked.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnConstructedLocked.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartConstructedLocked";
		}

		// Delve unlocks only when every special card type beyond the first five is unlocked,
		// matching the "-5" in GetAmountOfSpecialCardsUnlocked; with 14 types the player needs 9.
		if(GetAmountOfSpecialCardsUnlocked() >= specialCardTypes.cardTypes.Count - 5)
		{
			btnDelve.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnDelve.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartDelve";
		}
		else
		{
			btnDelve.SetActive(false);
			btnDelveLocked.SetActive(true);
			btnDelveLocked.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnDelveLocked.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartDelveLocked";
		}
		
		btnShop.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
		btnShop.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenShop";
		
		
		btnSettings.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
		btnSettings.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenSettings";
		
		btnTrophy.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
		btnTrophy.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenTrophy";


		// Daily unlocks at 10 total wins and the dungeon builder at 20. LocalizeUI uses the same
		// thresholds to choose which label to fill.
		if(ObscuredPrefs.GetInt ("totalWins") >= 10)
		{
			btnDaily.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnDaily.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenDaily";
		}
		else
		{
			btnDaily.SetActive(false);
			btnDailyLocked.SetActive(true);
			btnDailyLocked.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnDailyLocked.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenDailyLocked";
		}

		if(ObscuredPrefs.GetInt ("totalWins") >= 20)
		{
			btnDungeonBuilder.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnDungeonBuilder.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenDungeonBuilder";
		}
		else
		{
			btnDungeonBuilder.SetActive(false);
			btnDungeonBuilderLocked.SetActive(true);
			btnDungeonBuilderLocked.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnDungeonBuilderLocked.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenDungeonBuilderLocked";
		}

		btnQuests.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
		btnQuests.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OpenQuests";

		// Runs after the lock checks and uses the same conditions, so each visible button gets
		// either its label or its progress count.
		LocalizeUI();

		// Until the tutorial is done, every mode button and locked twin is hidden, overriding the
		// SetActive(true) calls above. Only Play, which leads to the tutorial, and Settings stay
		// visible. After the tutorial, Play is hidden instead.
		if(!ObscuredPrefs.GetBool("tutrialDone"))
		{
			btnNormal.SetActive(false);
			btnConstructed.SetActive(false);
			btnShop.SetActive(false);
			btnTrophy.SetActive(false);
			btnDaily.SetActive(false);
			btnDailyLocked.SetActive(false);
			btnConstructedLocked.SetActive(false);
			btnQuests.SetActive(false);
			btnDungeonBuilder.SetActive (false);
			btnDungeonBuilderLocked.SetActive (false);
			btnDelve.SetActive (false);
			btnDelveLocked.SetActive (false);
			
			btnPlay.GetComponent<tk2dUIItem>().sendMessageTarget = this.gameObject;
			btnPlay.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "StartTutorial";
		}
		else
		{
			btnPlay.SetActive(false);
		}

		// The sprite tag is TextMeshPro rich text that draws an icon from the named sprite asset
		// in front of the gold total.
		goldInfoText.SetText("<sprite=\"CardCrawlIcons\" index=1 tint=1>" + ObscuredPrefs.GetInt("totalGold").ToString());
		 
		// On iPhone X layouts, smoke4 drops by the full screen offset and the front chairs by half
		// of it. The gold text moves to a fixed spot and gets a dark colour.
		if(UIUtility.GetIphoneType() == UIUtility.iPhoneType.iphonex)
		{
			smoke4.transform.localPosition = new Vector3(smoke4.transform.localPosition.x, smoke4.transform.localPosition.y - (UIUtility.GetScreenOffset()) , smoke4.transform.localPosition.z);
			chairsFront.transform.localPosition = new Vector3(chairsFront.transform.localPosition.x, chairsFront.transform.localPosition.y - (UIUtility.GetScreenOffset() / 2) , chairsFront.transform.localPosition.z);
			goldInfoText.transform.localPosition = new Vector3(-325,-1707,-1);
			goldInfoText.color = new Color32(66,41,33,255);
		}

		// Without the intro, the objects only the animation uses are destroyed. The camera,
		// Scaler, chairs, wall and barrel are set straight to a finished layout with the x values
		// the slide ends at. The scene transition then fades in and the connection check starts at
		// once.
		if (ObscuredPrefs.GetBool("startAnimation"))
		{
			StartCoroutine("CoStartCameraSlide");
			canSkipIntro = true;
		}
		else
		{
			Destroy(GameObject.Find("ShadowScaler"));
			Destroy(GameObject.Find("cameraOverlay"));
			Destroy(fadeIn);
			StartCoroutine(CoUnload());
			gameCamera.transform.localPosition = new Vector3(0,0,-10);
			Scaler.transform.localScale = new Vector3(1,1,1);
			Scaler.transform.position = new Vector3(0,GameObject.Find("tk2dCamera/Anchor (UpperCenter)").transform.localPosition.y,Scaler.transform.position.z);
			chairs.transform.localPosition = new Vector3(0, -1133, 1);
			GameObject.Find("wall").transform.localPosition = new Vector3(0, 0, 1);
			GameObject.Find("barellAndBanner").transform.localPosition = new Vector3(0, 0, 1);
			SceneTransitionManager.Instance.StartCoroutine(SceneTransitionManager.Instance.CoStartScene());
			StartCoroutine(CheckConnectionToMasterServer());
		}

		// The key icon hides when checkCardUnlockAvailable reports nothing to unlock.
		if(!checkCardUnlockAvailable.CheckIfCardUnlockAvailable())
		{
			unlockKeyIcon.SetActive(false);
		}
	}

	/// <summary>
	/// Counts the exact "1" entries in the comma-separated "specialCardUnlocked" string and
	/// subtracts five. For "1,1,1,1,1,1,1,0", seven ones give 2. Fewer than five ones give a
	/// negative result that fails every unlock check. Each call re-reads the pref.
	/// </summary>
	private int GetAmountOfSpecialCardsUnlocked()
	{
		string[] parts = ObscuredPrefs.GetString("specialCardUnlocked").Split(new string[] { "," }, StringSplitOptions.None);

		int amount = 0;

		foreach(string part in parts)
		{
			if(part == "1")
			{
				amount += 1;
			}
		}

		return amount - 5;
	}

	/// <summary>
	/// Checks for a working connection by fetching a public page. The server message and daily
	/// results are checked only if that succeeds; leaderboard sync also needs a sign-in before.
	/// </summary>
	private IEnumerator CheckConnectionToMasterServer()
	{
		// Starts false, so an unreachable network or a failed request both skip everything below.
		bool InternetConnectivity = false;
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("no network");
		}
		else
		{
			// The WWW request is yielded until it finishes. A non-empty error counts as no
			// connectivity, and the catch treats any exception while reading the result the same
			// way.
			WWW www = new WWW ("http://www.google.com");
			yield return www;
		
			try
			{
				if (!string.IsNullOrEmpty(www.error))
				{
					InternetConnectivity = false;
				}       
				else
				{
					InternetConnectivity = true;
				}          
			}
			catch
			{
				InternetConnectivity = false;
			}         
		}


		// The message and daily-result checks need only connectivity. When the Google Play
		// connection isn't up yet, the code shows a spinner, subscribes
		// ActionConnectionResultReceived and connects, so the sync then runs from that callback
		// instead.
		if (InternetConnectivity)
		{
			StartCoroutine(CoCheckMessage());
			GetComponent<DailyResults>().CheckResults();

			if(ObscuredPrefs.GetBool("playerAuthBefore"))
			{
				if(ObscuredPrefs.GetBool("isAmazon"))
				{
				}
				else
				{
					if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
					{
						CheckHighscoreSynch();
					}
					else
					{
						Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
						Handheld.StartActivityIndicator();
						GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
						Singleton<GooglePlayConnection>.Instance.Connect();
					}
				}
			}
		}
	}

	/// <summary>
	/// Parses the response with MiniJSON into a "message" list whose entries hold "data" lists of
	/// items with "date" and "message" strings. The first date ever seen is only stored, not shown.
	/// After that, each item whose date differs from the stored one is stored and displayed, unless
	/// its text is "empty". With "A" stored and items dated "B" then "C", both are shown and "C"
	/// remains stored.
	/// </summary>
	private IEnumerator CoCheckMessage()
	{
		string url = "http://www.melnorix.com/CardCrawl/message/index.php";
		WWW www = new WWW(url);
		yield return www;

		if (www.error == null)
		{
			string json = www.text;

			Dictionary<string, object> jsonS = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
			object messages;
			// Stays an empty list when the key is absent, so the loops below are skipped.
			List<object> messagesList = new List<object>();

			if(jsonS.TryGetValue("message", out messages))
			{
				messagesList = (List<object>)messages;
			}

			if(messagesList.Count > 0)
			{
				foreach (object message in messagesList)
				{
					Dictionary<string, object> messageNormal = (Dictionary<string, object>)message;

					List<object> dataList = (List<object>)messageNormal["data"];

					foreach(object data in dataList)
					{
						Dictionary<string, object> dataNormal = (Dictionary<string, object>)data;

						if(ObscuredPrefs.GetString("lastCheckedTime") == string.Empty)
						{
							ObscuredPrefs.SetString("lastCheckedTime", (string)dataNormal["date"]);
							ObscuredPrefs.Save();
						}
						else
						{
							if(ObscuredPrefs.GetString("lastCheckedTime") != (string)dataNormal["date"])
							{
								ObscuredPrefs.SetString("lastCheckedTime", (string)dataNormal["date"]);
								ObscuredPrefs.Save();

								if((string)dataNormal["message"] != "empty")
								{
									StartCoroutine(CoDisplayMessage((string)dataNormal["message"]));
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Disables every "button" collider so the menu behind can't be tapped. It then instantiates
	/// messageMenu under the Scaler at local y 1900 and hands it the text before calling Setup.
	/// </summary>
	private IEnumerator CoDisplayMessage(string message)
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("button");
		
		foreach(GameObject button in buttons)
		{
			button.GetComponent<BoxCollider>().enabled = false;
		}
		
		GameObject messageMenu = GameObject.Instantiate(Resources.Load ("messageMenu")) as GameObject;
		messageMenu.transform.parent = GameObject.Find ("Scaler").transform;
		messageMenu.transform.localPosition = new Vector3(0,1900,1);
		messageMenu.GetComponent<messageMenuController>().message = message;
		messageMenu.GetComponent<messageMenuController>().Setup();
		
		yield return null;
	}
	
	/// <summary>
	/// Unsubscribes first so a later Connect doesn't trigger it twice. It stops the spinner started
	/// in CheckConnectionToMasterServer and syncs scores only on success.
	/// </summary>
	private void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		
		print("AutoLogin: " + result.code);
		Handheld.StopActivityIndicator();
		if(result.IsSuccess)
		{
			CheckHighscoreSynch();
		}
	}
	
	/// <summary>
	/// Waits 1.6 s so the destroy calls made just before have taken effect when
	/// Resources.UnloadUnusedAssets runs.
	/// </summary>
	IEnumerator CoUnload()
	{
		yield return new WaitForSeconds(1.6f);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Receives tap gestures by message. The flag lets only the first tap during the intro start
	/// CoSkipIntro.
	/// </summary>
	void OnTap (TapGesture gesture)
	{
		if(canSkipIntro)
		{
			canSkipIntro = false;
			StartCoroutine("CoSkipIntro");
		}
	}

	/// <summary>
	/// Stops the slide and CoStopIntro by the names they were started with, and does the audio
	/// cross-fade CoStopIntro would have done. It then stops the iTweens on the scene pieces and
	/// fades the smoke, rope, shadows, beam and overlay to alpha 0 over 1 s. CoMoveLizzard and
	/// CoMoveFox were started by IEnumerator and keep running, which is why they check that their
	/// shadow still exists.
	/// </summary>
	IEnumerator CoSkipIntro()
	{
		StopCoroutine("CoStartCameraSlide");
		StopCoroutine("CoStopIntro");

		if (ObscuredPrefs.GetBool("music"))
		{
			GameObject.Find("Intro").GetComponent<sharedAudio>().FadeOut();
			GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeIn();
		}

		iTween.Stop(tavern);
		iTween.Stop(chairs);
		iTween.Stop(gameCamera);
		iTween.Stop(GameObject.Find("wall"));
		iTween.Stop(GameObject.Find("barellAndBanner"));
		iTween.Stop(GameObject.Find("smoke1"));
		iTween.Stop(GameObject.Find("smoke2"));
		iTween.Stop(GameObject.Find("smoke3"));
		iTween.Stop(GameObject.Find("smoke4"));
		iTween.Stop(GameObject.Find("smoke4"));
		iTween.Stop(GameObject.Find("balkenFake"));
		iTween.Stop(GameObject.Find("rope"));
		iTween.Stop(lizzardShadow);
		iTween.Stop(foxShadow);
		
		tk2dSprite[] sprites = new tk2dSprite[7];
		
		sprites[0] = GameObject.Find("smoke1").GetComponent<tk2dSprite>();
		sprites[1] = GameObject.Find("smoke2").GetComponent<tk2dSprite>();
		sprites[2] = GameObject.Find("smoke3").GetComponent<tk2dSprite>();
		sprites[3] = GameObject.Find("smoke4").GetComponent<tk2dSprite>();
		sprites[4] = GameObject.Find("rope").GetComponent<tk2dSprite>();
		sprites[5] = lizzardShadow.GetComponent<tk2dSprite>();
		sprites[6] = foxShadow.GetComponent<tk2dSprite>();
		
		foreach(tk2dSprite sprite in sprites)
		{
			HOTween.To(sprite, 1.0f,new TweenParms()
				.Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0))
				.Ease(EaseType.EaseOutQuad ));
		}
		
		tk2dSlicedSprite[] spritesSliced = new tk2dSlicedSprite[3];
		
		spritesSliced[0] = GameObject.Find("balkenFake").GetComponent<tk2dSlicedSprite>();
		spritesSliced[1] = GameObject.Find("balkenChild").GetComponent<tk2dSlicedSprite>();
		spritesSliced[2] = GameObject.Find("cameraOverlay").GetComponent<tk2dSlicedSprite>();
		
		foreach(tk2dSlicedSprite sprite in spritesSliced)
		{
			HOTween.To(sprite, 1.0f,new TweenParms()
				.Prop("color", new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0))
				.Ease(EaseType.EaseOutQuad ));
		}
		
		// Tweens the Scaler, camera, chairs, wall and barrel to the same end state as the slide's
		// final phase, but in about 2 s instead of 3.5 to 3.8 s.
		iTween.ScaleTo(Scaler, iTween.Hash("x", 1, "y",1, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 2.0f));
		iTween.MoveTo(Scaler, iTween.Hash("position", GameObject.Find("tk2dCamera/Anchor (UpperCenter)").transform.position, "islocal", false, "easeType", iTween.EaseType.easeOutQuad, "time", 2.0f));
		
		
		iTween.MoveTo(gameCamera, iTween.Hash("x", 0, "islocal", false, "easeType", iTween.EaseType.easeOutQuad, "time", 2.0f));
		
		iTween.MoveTo(chairs, iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 2.3f));
		
		iTween.MoveTo(GameObject.Find("wall"), iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 2.2f));
		
		iTween.MoveTo(GameObject.Find("barellAndBanner"), iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 2.2f));
		
		// After 1 s, when the fades have ended, the intro-only overlays are destroyed at once. The
		// connection check follows 1 s later, about 2 s after the tap.
		yield return new WaitForSeconds(1.0f);

		DestroyImmediate(GameObject.Find("ShadowScaler"));
		DestroyImmediate(GameObject.Find("cameraOverlay"));
		StartCoroutine(CoUnload());
		
		yield return new WaitForSeconds(1.0f);

		StartCoroutine(CheckConnectionToMasterServer());

		yield return null;
	}

	/// <summary>
	/// Fades the fadeIn cover out over 1 s. After 0.05 s it starts the Scaler zoom to scale 1 over
	/// 9 s, the two shadow coroutines and a set of drifting props, each moved relative to its
	/// current local position. Timeline: the fades start at 5.05 s, skipping ends and the final pan
	/// starts at 7.05 s, the overlays are destroyed at 8.05 s and the connection check starts at
	/// 10.85 s.
	/// </summary>
	IEnumerator CoStartCameraSlide()
	{
		tk2dSlicedSprite fadeSprite = fadeIn.GetComponent<tk2dSlicedSprite>();

		HOTween.To(fadeSprite, 1f,new TweenParms()
			.Prop("color", new Color(fadeSprite.color.r, fadeSprite.color.g, fadeSprite.color.b, 0))
			);

		yield return new WaitForSeconds(0.05f);

		iTween.ScaleTo(Scaler, iTween.Hash("x", 1, "y",1, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 9f));

		StartCoroutine(CoMoveLizzard());

		StartCoroutine(CoMoveFox());

		iTween.MoveTo(GameObject.Find("smoke4"), iTween.Hash("x", GameObject.Find("smoke4").transform.localPosition.x + 1200, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 4.0f));

		iTween.MoveTo(GameObject.Find("balkenFake"), iTween.Hash("x", GameObject.Find("balkenFake").transform.localPosition.x - 1200, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 6.0f));

		iTween.ScaleTo(GameObject.Find("balkenFake"), iTween.Hash("x", 2.5f, "y",2.5f, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 6.0f));

		iTween.MoveTo(GameObject.Find("rope"), iTween.Hash("x", GameObject.Find("rope").transform.localPosition.x + 1200, "y", GameObject.Find("rope").transform.localPosition.y + 400, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 7.0f));

		iTween.MoveTo(GameObject.Find("smoke1"), iTween.Hash("x", GameObject.Find("smoke1").transform.localPosition.x + 800, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 8.0f));

		iTween.MoveTo(GameObject.Find("smoke2"), iTween.Hash("x", GameObject.Find("smoke2").transform.localPosition.x + 1036, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 9.0f));

		iTween.MoveTo(GameObject.Find("smoke3"), iTween.Hash("x", GameObject.Find("smoke3").transform.localPosition.x - 670, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 9.0f));
		
		// Smoke2, smoke3 and smoke1 fade over 2 s and the camera overlay over 3 s. The overlay is
		// destroyed 3 s later, just as its fade completes.
		yield return new WaitForSeconds(5.0f);

		tk2dSprite smokeSprite = GameObject.Find("smoke2").GetComponent<tk2dSprite>();

		HOTween.To(smokeSprite, 2f,new TweenParms()
			.Prop("color", new Color(smokeSprite.color.r, smokeSprite.color.g, smokeSprite.color.b, 0))
			.Ease(EaseType.EaseOutQuad ));

		smokeSprite = GameObject.Find("smoke3").GetComponent<tk2dSprite>();

		HOTween.To(smokeSprite, 2f,new TweenParms()
			.Prop("color", new Color(smokeSprite.color.r, smokeSprite.color.g, smokeSprite.color.b, 0))
			.Ease(EaseType.EaseOutQuad ));

		tk2dSlicedSprite cameraOverlaySprite = GameObject.Find("cameraOverlay").GetComponent<tk2dSlicedSprite>();
		
		HOTween.To(cameraOverlaySprite, 3.0f,new TweenParms()
			.Prop("color", new Color(cameraOverlaySprite.color.r, cameraOverlaySprite.color.g, cameraOverlaySprite.color.b, 0))
			.Ease(EaseType.EaseOutQuad ));

		smokeSprite = GameObject.Find("smoke1").GetComponent<tk2dSprite>();
		
		HOTween.To(smokeSprite, 2f,new TweenParms()
			.Prop("color", new Color(smokeSprite.color.r, smokeSprite.color.g, smokeSprite.color.b, 0))
			.Ease(EaseType.EaseOutQuad ));

		yield return new WaitForSeconds(2.0f);

		// The camera pan begins here, so a tap no longer starts CoSkipIntro.
		canSkipIntro = false;
		
		iTween.MoveTo(Scaler, iTween.Hash("position", GameObject.Find("tk2dCamera/Anchor (UpperCenter)").transform.position, "islocal", false, "easeType", iTween.EaseType.easeOutQuad, "time", 3.5f));

		iTween.MoveTo(gameCamera, iTween.Hash("x", 0, "islocal", false, "easeType", iTween.EaseType.easeOutQuad, "time", 3.5f));
		
		iTween.MoveTo(chairs, iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 3.8f));
		
		iTween.MoveTo(GameObject.Find("wall"), iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 3.8f));
		
		iTween.MoveTo(GameObject.Find("barellAndBanner"), iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 3.5f));

		yield return new WaitForSeconds(1.0f);
		
		DestroyImmediate(GameObject.Find("ShadowScaler"));
		DestroyImmediate(GameObject.Find("cameraOverlay"));
		StartCoroutine(CoUnload());

		yield return new WaitForSeconds(2.8f);

		StartCoroutine(CheckConnectionToMasterServer());
	}

	/// <summary>
	/// Grows the lizard shadow to 2.5x while moving it 1200 right and 50 up over 8 s, and from 3 s
	/// in fades it out over 3 s. Each step first checks that the object still exists, since
	/// CoSkipIntro can't stop this coroutine.
	/// </summary>
	IEnumerator CoMoveLizzard()
	{
		if(lizzardShadow)
		{
			iTween.ScaleTo(lizzardShadow, iTween.Hash("x", 2.5f, "y",2.5f, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 8.0f));
		
			iTween.MoveTo(lizzardShadow, iTween.Hash("x", lizzardShadow.transform.localPosition.x + 1200, "y", lizzardShadow.transform.localPosition.y + 50, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 8.0f));
		}
		
		yield return new WaitForSeconds(3.0f);

		if(lizzardShadow)
		{
			tk2dSprite shadowSprite = lizzardShadow.GetComponent<tk2dSprite>();
			
			HOTween.To(shadowSprite, 3f,new TweenParms()
				.Prop("color", new Color(shadowSprite.color.r, shadowSprite.color.g, shadowSprite.color.b, 0))
				.Ease(EaseType.EaseOutQuad ));
		}
	}

	/// <summary>
	/// Slides the fox shadow 310 right over 5 s. It then grows the shadow to 2x while moving it
	/// 1000 left and 100 down over 5 s, fading it out from 1.5 s into that move. The repeated
	/// existence checks let the coroutine end quietly if the shadow is gone.
	/// </summary>
	IEnumerator CoMoveFox()
	{
		if(foxShadow)
		{
			iTween.MoveTo(foxShadow, iTween.Hash("x", foxShadow.transform.localPosition.x + 310, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 5.0f));
		}
		
		yield return new WaitForSeconds(5.0f);
		
		if(foxShadow)
		{
			iTween.ScaleTo(foxShadow, iTween.Hash("x", 2, "y",2, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 5.0f));

			iTween.MoveTo(foxShadow, iTween.Hash("x", foxShadow.transform.localPosition.x - 1000, "y", foxShadow.transform.localPosition.y - 100, "islocal", true, "easeType", iTween.EaseType.easeOutQuad, "time", 5.0f));
		
			yield return new WaitForSeconds(1.5f);

			if(foxShadow)
			{
				tk2dSprite shadowSprite = foxShadow.GetComponent<tk2dSprite>();
			
				HOTween.To(shadowSprite, 3f,new TweenParms()
					.Prop("color", new Color(shadowSprite.color.r, shadowSprite.color.g, shadowSprite.color.b, 0))
					.Ease(EaseType.EaseOutQuad ));	
			}
		}
	}

	void OnAuthFinished(SA.Common.Models.Result res) {
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		
		if(res.IsSucceeded) {
			CheckHighscoreSynch();
		} else {
		}
	}

	/// <summary>
	/// Submits stored high scores to Google Play one mode at a time. Because the two branches form
	/// an if/else, the constructed score is tried only once the normal flag is set. After a normal
	/// submit succeeds, OnScoreSubmitedAndroid sets that flag and calls this method again, which
	/// then reaches constructed. Delve is checked on every call, independently of the other two.
	/// </summary>
	private void CheckHighscoreSynch()
	{
		if(!ObscuredPrefs.GetBool("isAmazon"))
		{
			string leaderboardNormal = "YOUR_NORMAL_LEADERBOARD_ID";
			string leaderboardConstructed= "YOUR_CONSTRUCTED_LEADERBOARD_ID";
			string leaderboardDelve= "YOUR_DELVE_LEADERBOARD_ID";

			if(!ObscuredPrefs.GetBool("lastHighscoreSynchedAndroidnormal"))
			{
				scoreType = "normal";

				// With no stored score nothing is submitted and no handler waits.
				if(!string.IsNullOrEmpty(ObscuredPrefs.GetString("lastHighscoreAndroid" + scoreType)))
				{
					GooglePlayManager.ActionScoreSubmited += OnScoreSubmitedAndroid;
					// Scores are stored as strings and parsed to long before submitting. The
					// handler is subscribed before the submit call.
					long value = long.Parse(ObscuredPrefs.GetString("lastHighscoreAndroid" + scoreType));
					Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardNormal, value, string.Empty);
				}
			}
			else if(!ObscuredPrefs.GetBool("lastHighscoreSynchedAndroidconstructed"))
			{
				scoreType = "constructed";

				if(!string.IsNullOrEmpty(ObscuredPrefs.GetString("lastHighscoreAndroid" + scoreType)))
				{
					GooglePlayManager.ActionScoreSubmited += OnScoreSubmitedAndroid;
					long value = long.Parse(ObscuredPrefs.GetString("lastHighscoreAndroid" + scoreType));
					Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardConstructed, value, string.Empty);
				}
			}

			if(!ObscuredPrefs.GetBool("androidLastDelveHighscoreSynched"))
			{
				if(!string.IsNullOrEmpty(ObscuredPrefs.GetString("androidLastDelveHighscore")))
				{
					GooglePlayManager.ActionScoreSubmited += OnDelveScoreSubmitedAndroid;
					// The delve score is parsed as int, and its result is handled by
					// OnDelveScoreSubmitedAndroid, which filters on the delve board id.
					int value = int.Parse(ObscuredPrefs.GetString("androidLastDelveHighscore"));
					Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardDelve, value, string.Empty);
				}
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Leaves the delve board's result to OnDelveScoreSubmitedAndroid. Unsubscribes first so that the
	/// call to CheckHighscoreSynch can subscribe again for the next score without stacking handlers.
	/// </summary>
	private void OnScoreSubmitedAndroid(GP_LeaderboardResult result)
	{
		// Returning before the unsubscribe keeps this handler attached while the delve result
		// arrives, so the pending normal or constructed result still reaches it.
		if(result.Leaderboard.Id == "YOUR_DELVE_LEADERBOARD_ID") return;
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmitedAndroid;

		// On failure nothing is stored, so the next CheckHighscoreSynch, such as at the next
		// connection check, submits the same score again.
		if(result.isSuccess)
		{
		    Debug.Log("Score Submited");
			ObscuredPrefs.SetBool("lastHighscoreSynchedAndroid"+ scoreType, true);
			ObscuredPrefs.Save();
			CheckHighscoreSynch();
		}
	}

	/// <summary>
	/// Ignores results for other boards and stays subscribed until the delve result arrives.
	/// Success sets "androidLastDelveHighscoreSynched" so later calls skip the delve submit; no
	/// further sync is started from here.
	/// </summary>
	private void OnDelveScoreSubmitedAndroid(GP_LeaderboardResult result)
	{
		if(result.Leaderboard.Id != "YOUR_DELVE_LEADERBOARD_ID") return;
		GooglePlayManager.ActionScoreSubmited -= OnDelveScoreSubmitedAndroid;
		
		if(result.isSuccess)
		{
			Debug.Log("Score Submited");
			ObscuredPrefs.SetBool("androidLastDelveHighscoreSynched" , true);
			ObscuredPrefs.Save();
		}
	}

	private void OnDelveScoreSubmitted(SA.Common.Models.Result result) {
		GameCenterManager.OnScoreSubmitted -= OnDelveScoreSubmitted;
		
		if(result.IsSucceeded) {
			Debug.Log("Score Submited");
			ObscuredPrefs.SetBool("lastDelveHighscoreSynched", true);
			ObscuredPrefs.Save();
		} else {
		}
	}
	
	private void OnScoreSubmitted(SA.Common.Models.Result result) {
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmitted;
		
		if(result.IsSucceeded) {
			Debug.Log("Score Submited");
			ObscuredPrefs.SetBool("gamecenterScoreSubmitted", true);
			ObscuredPrefs.SetBool("lastHighscoreSynched" + scoreType, true);
			ObscuredPrefs.Save();
			CheckHighscoreSynch();
		} else {
			Debug.Log("Score Submit Failed");
		}
	}

	/// <summary>
	/// Fills button labels using the same lock conditions as Start. Unlocked modes get localised
	/// text from I2 Localization, and locked ones show progress as "current/required". With a card
	/// count of 2, the Constructed twin reads "2/3"; with 7 wins, daily reads "7/10" and the
	/// builder "7/20".
	/// </summary>
	private void LocalizeUI()
	{
		normalButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.normal"));

		if(GetAmountOfSpecialCardsUnlocked() >= 3)
		{
			constructedButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.constructed"));
		}
		else
		{
			constructedLockedButtonText.SetText(GetAmountOfSpecialCardsUnlocked() + "/3");
		}

		if(GetAmountOfSpecialCardsUnlocked() >= specialCardTypes.cardTypes.Count - 5)
		{
			delveButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.delve"));
		}
		else
		{
			delveLockedButtonText.SetText(GetAmountOfSpecialCardsUnlocked() + "/" + (specialCardTypes.cardTypes.Count - 5));
		}
		
		collectionButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.shop"));
		trophyButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.trophy"));
		playButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.play"));

		if(ObscuredPrefs.GetInt("totalWins") >= 10)
		{
			dailyButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.daily"));
		}
		else
		{
			dailyLockedButtonText.SetText(ObscuredPrefs.GetInt("totalWins") + "/10");
		}

		// Written as "< 20", the reverse of Start's ">= 20", but it selects the same case.
		if(ObscuredPrefs.GetInt("totalWins") < 20)
		{
			builderLockedButtonText.SetText(ObscuredPrefs.GetInt("totalWins") + "/20");
		}
		else
		{
			builderButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.trade"));
		}

		questButtonText.SetText(I2.Loc.ScriptLocalization.Get("startscene.button.quests"));
	}
	
	/// <summary>
	/// Picks the settings prefab by the "isAmazon" flag, creates it under UI at local y 1854 and
	/// renames it "settingsMenu". The settings button is moved into the menu with its collider
	/// disabled, placed at (-512, -2120) in the menu's space (200 lower on iPhone X), and then
	/// batController.Active() is called on it.
	/// </summary>
	private void OpenSettings()
	{
		string settingsPrefab = string.Empty;

		if(ObscuredPrefs.GetBool("isAmazon"))
		{
			settingsPrefab = "settingsMenuAmazon";
		}
		else
		{
			settingsPrefab = "settingsMenuAndroid";
		}
		
		if(!GameObject.Find(settingsPrefab))
		{
			GameObject newSettingsMenu = GameObject.Instantiate(Resources.Load (settingsPrefab)) as GameObject;
			newSettingsMenu.transform.parent = GameObject.Find ("UI").transform;
			newSettingsMenu.transform.localScale = new Vector3(1,1,1);
			newSettingsMenu.transform.localPosition = new Vector3(0,1854,0);
			newSettingsMenu.name = "settingsMenu";
			btnSettings.GetComponent<BoxCollider>().enabled = false;
			btnSettings.transform.parent = newSettingsMenu.transform;

			float additionalOffset = 0.0f;

			if(UIUtility.GetIphoneType() == UIUtility.iPhoneType.iphonex)
			{
				additionalOffset = 200f;
			}

			btnSettings.transform.localPosition = new Vector3(-512, -2120-additionalOffset, btnSettings.transform.localPosition.z);
			btnSettings.GetComponent<batController>().Active();
		}
	}
	
	/// <summary>
	/// Each start handler saves gameMode before loading, and that pref carries the choice into the
	/// next scene.
	/// </summary>
	private void StartNormal()
	{
		ObscuredPrefs.SetString("gameMode","normal");
		ObscuredPrefs.Save();
		
		StartCoroutine("CoLoadSceneGame", "GameScene");
	}

	/// <summary>
	/// When "isTheLabel" is set, the same delve steps run through OpenScenewithLabelCheck.
	/// </summary>
	private void StartDelve()
	{
		if(ObscuredPrefs.GetBool("isTheLabel"))
		{
			OpenScenewithLabelCheck("delve");
		}
		else
		{
			ObscuredPrefs.SetString("gameMode","delve");
			ObscuredPrefs.Save();

			StartCoroutine("CoLoadSceneGame", "GameScene");
		}
	}

	private void StartTutorial()
	{
		ObscuredPrefs.SetString("gameMode","tutorial");
		ObscuredPrefs.Save();
		
		StartCoroutine("CoLoadSceneGame", "GameScene");
	}
	
	/// <summary>
	/// If "androidIsUnlocked" is false, the player always goes to ConstructedScene. Otherwise a
	/// saved run is resumed: gameMode is written first, so the lookup reads
	/// "gameStateSavedconstructed". If that is true, GameScene loads directly; if false,
	/// ConstructedScene loads.
	/// </summary>
	private void StartConstructed()
	{
		bool boolToSet = true;

		boolToSet = ObscuredPrefs.GetBool("androidIsUnlocked");
		
		ObscuredPrefs.SetString("gameMode","constructed");
		ObscuredPrefs.Save();
		
		if(boolToSet)
		{
			if(ObscuredPrefs.GetBool("isTheLabel"))
			{
				OpenScenewithLabelCheck("constructed");
			}
			else
			{
				if(ObscuredPrefs.GetBool("gameStateSaved" + ObscuredPrefs.GetString("gameMode")))
				{
					StartCoroutine("CoLoadSceneGame", "GameScene");
				}
				else
				{
					StartCoroutine("CoLoadSceneGame", "ConstructedScene");
				}
			}
		}
		else
		{
			StartCoroutine("CoLoadSceneGame", "ConstructedScene");
		}
	}
	
	private void OpenShop()
	{
		StartCoroutine("CoLoadSceneGame", "ShopScene");
	}
	
	private void OpenTrophy()
	{
		StartCoroutine("CoLoadSceneGame", "TrophyScene");
	}
	
	private void OpenQuests()
	{
		if(ObscuredPrefs.GetBool("isTheLabel"))
		{
			OpenScenewithLabelCheck("QuestScene");
		}
		else
		{
			StartCoroutine("CoLoadSceneGame", "QuestScene");
		}
	}

	/// <summary>
	/// Sets "startTrader" and fades out the tavern ambience and game music before loading the
	/// builder selection. The label path does the same steps.
	/// </summary>
	private void OpenDungeonBuilder()
	{
		if(ObscuredPrefs.GetBool("isTheLabel"))
		{
			OpenScenewithLabelCheck("BuilderSelectionScene");
		}
		else
		{
			ObscuredPrefs.SetBool("startTrader", true);
			GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeOut();
			GameObject.Find("MusicGame").GetComponent<sharedAudio>().FadeOut();
			StartCoroutine("CoLoadSceneGame", "BuilderSelectionScene");
		}
	}
	
	/// <summary>
	/// The local flag is the inverse of the stored "isTheLabel". The daily dungeon check runs, with
	/// the menu buttons disabled, only when the stored flag is false.
	/// </summary>
	private void OpenDaily()
	{
		bool isTheLabel = false;
		
		if(ObscuredPrefs.GetBool("isTheLabel"))
		{
		}
		else
		{
			isTheLabel = true;
		}
		
		if(isTheLabel)
		{
			GetComponent<dailyDungeonController>().CheckForDailyDungeon();
			
			GameObject[] buttons = GameObject.FindGameObjectsWithTag ("button");
			
			foreach(GameObject button in buttons)
			{
				button.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Maps a type string to the same loading steps the direct handlers use, and an unmatched type
	/// does nothing. The "constructed" case relies on StartConstructed having just saved gameMode
	/// "constructed".
	/// </summary>
	private void OpenScenewithLabelCheck(string type)
	{
		switch(type)
		{
		case "delve":
			ObscuredPrefs.SetString("gameMode","delve");
			ObscuredPrefs.Save();
			
			StartCoroutine("CoLoadSceneGame", "GameScene");
			break;
		case "constructed":
			if(ObscuredPrefs.GetBool("gameStateSaved" + ObscuredPrefs.GetString("gameMode")))
			{
				StartCoroutine("CoLoadSceneGame", "GameScene");
			}
			else
			{
				StartCoroutine("CoLoadSceneGame", "ConstructedScene");
			}
			break;
		case "QuestScene":
			StartCoroutine("CoLoadSceneGame", type);
			break;
		case "ShopScene":
			StartCoroutine("CoLoadSceneGame", type);
			break;
		case "BuilderSelectionScene":
			ObscuredPrefs.SetBool("startTrader", true);
			GameObject.Find("TaverneAtmo").GetComponent<sharedAudio>().FadeOut();
			GameObject.Find("MusicGame").GetComponent<sharedAudio>().FadeOut();
			StartCoroutine("CoLoadSceneGame", "BuilderSelectionScene");
			break;
		}
	}
	
	IEnumerator CoOpenTheLabelMenu(string type)
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("button");
		
		foreach(GameObject button in buttons)
		{
			button.GetComponent<BoxCollider>().enabled = false;
		}
		
		yield return null;
	}
	
	IEnumerator CoOpenUnlockMenu(string type)
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("button");
		
		foreach(GameObject button in buttons)
		{
			button.GetComponent<BoxCollider>().enabled = false;
		}
		
		GameObject androidUnlockMenu = GameObject.Instantiate(Resources.Load ("androidUnlockMenu")) as GameObject;
		androidUnlockMenu.transform.parent = GameObject.Find ("Scaler").transform;
		androidUnlockMenu.transform.localScale = new Vector3(1,1,1);
		androidUnlockMenu.transform.localPosition = new Vector3(0,1900,1);
		androidUnlockMenu.GetComponent<androidUnlockMenuController>().type = type;
		androidUnlockMenu.GetComponent<androidUnlockMenuController>().Setup();
		
		yield return null;
	}
	
	/// <summary>
	/// Disables every tagged button so a second tap can't queue another load, and stores the target
	/// scene in "levelToLoad". It then runs CoEndScene on the SceneTransitionManager instance
	/// rather than on this object.
	/// </summary>
	IEnumerator CoLoadSceneGame(string scene)
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("button");
		
		foreach(GameObject button in buttons)
		{
			button.GetComponent<BoxCollider>().enabled = false;
		}
		
		ObscuredPrefs.SetString("levelToLoad",scene);
		ObscuredPrefs.Save();

		SceneTransitionManager.Instance.StartCoroutine(SceneTransitionManager.Instance.CoEndScene());
		
		yield return null;
	}
	
	/// <summary>
	/// Each locked handler passes its mode name to OpenLockedMenu: "constructed", "delve", "daily"
	/// or "builder".
	/// </summary>
	private void StartConstructedLocked()
	{
		OpenLockedMenu("constructed");
	}

	private void StartDelveLocked()
	{
		OpenLockedMenu("delve");
	}

	private void OpenDailyLocked()
	{
		OpenLockedMenu("daily");
	}

	private void OpenDungeonBuilderLocked()
	{
		OpenLockedMenu("builder");
	}

	/// <summary>
	/// Blocks the menu buttons like the other overlays do, then instantiates lockedMenu under the
	/// Scaler at local y 1900, sets its type and calls Setup.
	/// </summary>
	private void OpenLockedMenu(string type)
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag ("button");
		
		foreach(GameObject button in buttons)
		{
			button.GetComponent<BoxCollider>().enabled = false;
		}
		
		GameObject lockedMenu = GameObject.Instantiate(Resources.Load ("lockedMenu")) as GameObject;
		lockedMenu.transform.parent = GameObject.Find ("Scaler").transform;
		lockedMenu.transform.localScale = new Vector3(1,1,1);
		lockedMenu.transform.localPosition = new Vector3(0,1900,1);
		lockedMenu.GetComponent<lockedMenuController>().type = type;
		lockedMenu.GetComponent<lockedMenuController>().Setup();
	}
}
