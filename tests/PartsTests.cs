/*
 * Checks small parts that run by themselves: floaters, font swaps, the high score popup, the
 * tutorial bubble, timed removal, velocity, the builder background, and UIUtility's screen checks
 * and shake. Each test starts the host, instantiates a prefab or adds a component, advances the
 * engine and checks what is left. Objects that remove themselves are tested with Unity's == null,
 * which is true for a destroyed object.
 */
using System.Collections;
using PathologicalGames;
using TMPro;
using UnityEngine;
using Xunit;

public class PartsTests
{
	static removeFloater Floater(string text, GameObject pool = null)
	{
		removeFloater floater = ((GameObject)Object.Instantiate(Resources.Load("floater"))).GetComponent<removeFloater>();
		floater.floaterText = text;
		// Layer 7 is the base the floater sorts at: the background takes 7 and the text 8.
		floater.layer = 7;
		// With a pool, the floater is expected to go back to it when done; without one, it is
		// destroyed.
		floater.pool = pool;
		floater.CreateFloater();
		Engine.Run(0.5f);
		return floater;
	}

	[Fact]
	public void J17_FloaterFitsItsTextThenLeaves()
	{
		Game.Start();
		removeFloater gold = Floater("Gold");
		// The background grows with the text: "Gold" gets four character widths plus 134, and "+5"
		// gets 212.
		Assert.Equal(4 * TMP_Text.CharacterWidth + 134, gold.transform.Find("bg").GetComponent<tk2dSlicedSprite>().dimensions.x);
		Assert.Equal((7, 8), (gold.transform.Find("bg").GetComponent<tk2dSlicedSprite>().SortingOrder, gold.GetComponent<MeshRenderer>().sortingOrder));
		Assert.Equal(212, Floater("+5").transform.Find("bg").GetComponent<tk2dSlicedSprite>().dimensions.x);
		Engine.Run(4);
		// Four seconds later the floater made without a pool is gone.
		Assert.True(gold == null);

		// The language is Russian only while the two floaters are made and is set back before the
		// checks, so each font was chosen at creation: the word gets the Russian font, the number
		// keeps StandardFont.
		I2.Loc.LocalizationManager.CurrentLanguage = "Russian";
		removeFloater word = Floater("Gold", new GameObject("Pool").AddComponent<SpawnPool>().gameObject);
		removeFloater number = Floater("+5");
		I2.Loc.LocalizationManager.CurrentLanguage = "English";
		Assert.Same(LocManager.Instance.RussianFont, word.GetComponent<TMP_Text>().font);
		Assert.Equal("StandardFont", number.GetComponent<TMP_Text>().font.name);
		Engine.Run(4);
		// When done, the pooled floater is back under Pool and inactive, with StandardFont
		// restored.
		Assert.Equal(("StandardFont", false, "Pool"), (word.GetComponent<TMP_Text>().font.name, word.gameObject.activeSelf, word.transform.parent.name));
	}

	[Fact]
	public void FontSwapKeepsTheOldMaterialsLook()
	{
		Game.Start();
		TMP_Text text = ((GameObject)Object.Instantiate(Resources.Load("floater"))).GetComponent<TMP_Text>();
		Material old = text.fontMaterial;
		old.color = new Color(1, 0, 0);
		// After the font change, CheckFontStyle must carry the old material's colour onto the new
		// font's material, which is named after the font.
		text.font = LocManager.Instance.KoreanFont;
		LocManager.Instance.CheckFontStyle(text, old);
		Assert.Equal(("KoreanFont Material", new Color(1, 0, 0)), (text.fontMaterial.name, text.fontMaterial.color));
	}

	[Theory]
	[InlineData(true, 3, 0, "3 games")]
	[InlineData(true, 1, 0, "1 game")]
	[InlineData(false, 0, 42, "42 gold")]
	public void J18_GameCenterPopupShowsStreakOrGoldThenLeaves(bool isStreak, int streak, int score, string text)
	{
		// A streak is shown in games, with the singular for 1; a score is shown in gold.
		Game.Start();
		gamecenterPopupController popup = ((GameObject)Object.Instantiate(Resources.Load("gamecenterPopup"))).GetComponent<gamecenterPopupController>();
		(popup.isStreak, popup.streak, popup.score) = (isStreak, streak, score);
		popup.Display();
		Engine.Run(1);
		Assert.Equal(text, popup.goldText.GetComponent<TMP_Text>().text);
		Assert.Equal(isStreak ? "New streak record!" : "New high score!", popup.highscoreText.GetComponent<TMP_Text>().text);
		// After one second the popup stands at y -135; by 4.5 seconds it has removed itself.
		Assert.Equal(-135, popup.transform.localPosition.y);
		Engine.Run(3.5f);
		Assert.True(popup == null);
	}

	[Fact]
	public void J19_TutorialBubbleLandsWithItsText()
	{
		Game.Start();
		tutorialBubbleController bubble = ((GameObject)Object.Instantiate(Resources.Load("tutorialBubble"))).GetComponent<tutorialBubbleController>();
		bubble.CreateTutorialBubble("Tap a card", 100, 200);
		// After 0.6 seconds the bubble has its name and text, stands at the given x and y with z
		// 0, and is fully opaque.
		Engine.Run(0.6f);
		Assert.Equal(("tutorialBubble", "Tap a card", new Vector3(100, 200, 0)), (bubble.name, bubble.bubbleText.text, bubble.transform.localPosition));
		Assert.Equal((1f, 1f), (bubble.GetComponent<tk2dSlicedSprite>().color.a, bubble.bubbleText.color.a));
	}

	[Fact]
	public void J20_ObjectsRemoveThemselvesOnTime()
	{
		Game.Start();
		GameObject box = (GameObject)Object.Instantiate(Resources.Load("questBox"));
		GameObject overlay = new GameObject("overlay");
		overlay.AddComponent<removeOverlay>().RemoveOverlay();
		// The times add up: the overlay goes between 0.4 and 0.6 seconds, and the quest box
		// between 3.9 and 4.1.
		Engine.Run(0.4f);
		Assert.True(overlay != null);
		Engine.Run(0.2f);
		Assert.True(overlay == null);
		Engine.Run(3.3f);
		Assert.True(box != null);
		Engine.Run(0.2f);
		Assert.True(box == null);
	}

	/// <summary>
	/// An empty component to run coroutines on.
	/// </summary>
	class Shaker : MonoBehaviour { }

	[Fact]
	public void J21_VelocitySwitchBuilderBgAndUIUtility()
	{
		Game.Start(screen: "640x1136");
		velocity mover = new GameObject("mover").AddComponent<velocity>();
		// This runs three steps of Engine.Step: the mover starts at the origin, is moved right by
		// 1, then down by 2 before the last step.
		Engine.Run(Engine.Step);
		mover.transform.position = new Vector3(1, 0, 0);
		Engine.Run(Engine.Step);
		mover.transform.position = new Vector3(1, -2, 0);
		Engine.Run(Engine.Step);
		Assert.Equal((2f, 50f, -100f, 0f), (mover.speed, mover.speedRight, mover.speedDown, mover.speedLeft));

		GameObject bg = new GameObject("bg");
		bg.AddComponent<tk2dSprite>();
		bg.AddComponent<switchBuilderBg>();
		// switchBuilderBg sets the sprite to bg and the scale to 2 in x and y as soon as it is
		// added.
		Assert.Equal(("bg", new Vector3(2, 2, 0)), (bg.GetComponent<tk2dSprite>().spriteName, bg.GetComponent<tk2dSprite>().scale));
		// A 640x1136 screen reports a height of 2272 and iphone5; 640x960 gives 1920, iphone4 and
		// a ratio of 1.5, which is 960 over 640.
		Assert.Equal((2272, UIUtility.iPhoneType.iphone5), (UIUtility.GetScreenHeight(), UIUtility.GetIphoneType()));

		Game.Start(screen: "640x960");
		Assert.Equal((1920, UIUtility.iPhoneType.iphone4, 1.5f), (UIUtility.GetScreenHeight(), UIUtility.GetIphoneType(), UIUtility.GetScreenRatio()));
		Game.Start(screen: "828x1792");
		Assert.Equal(UIUtility.iPhoneType.iphonex, UIUtility.GetIphoneType());
		// The default 750x1334 screen with the tutorial done gives an offset of 2.75, and its
		// btnShop collider is switched off by ToggleButtons(false).
		Game.Start("tutrialDone=1");
		Assert.Equal(2.75f, UIUtility.GetScreenOffset(), 3);
		UIUtility.ToggleButtons(false);
		Assert.False(GameObject.Find("btnShop").GetComponent<BoxCollider>().enabled);

		Shaker shaker = new GameObject("anchor").AddComponent<Shaker>();
		shaker.transform.localPosition = new Vector3(5, 5, 0);
		// The anchor is shaken from its own coroutine, while the other object, shaken with the
		// same arguments, stays at the origin.
		shaker.StartCoroutine(UIUtility.CoShake(10, 1, shaker.gameObject));
		GameObject other = new GameObject("other");
		shaker.StartCoroutine(UIUtility.CoShake(10, 1, other));
		Engine.Run(0.5f);
		Assert.NotEqual(new Vector3(5, 5, 0), shaker.transform.localPosition);
		Assert.Equal(new Vector3(0, 0, 0), other.transform.localPosition);
		// Once the shake's time has passed, the anchor is back where it was and canShake is true.
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(5, 5, 0), shaker.transform.localPosition);
		Assert.True(UIUtility.canShake);
	}
}
