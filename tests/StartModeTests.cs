/*
 * Starts the game from preference strings and checks what the start menu does next: the intro and
 * its skip, the scene and game mode each button selects, the once-a-day daily dungeon and the
 * menus for locked modes. AllUnlocked meets every wins and card threshold, so all mode buttons are
 * tappable. AssertFinalLayout holds the layout the intro must end in, whether it runs out or is
 * skipped.
 */
using System;
using UnityEngine;
using Xunit;

public class StartModeTests
{
	const string AllUnlocked = "tutrialDone=1 music=1 totalWins=30 specialCardUnlocked=1,1,1,1,1,1,1,1,1,1,1,1,1,1";

	/// <summary>
	/// The end state puts Scaler at unit scale on the camera's upper-center anchor, sets chairs,
	/// wall and barellAndBanner to x 0, and hides the shadow and overlay objects.
	/// </summary>
	static void AssertFinalLayout()
	{
		Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("Scaler").transform.localScale);
		Assert.Equal(GameObject.Find("tk2dCamera/Anchor (UpperCenter)").transform.position, GameObject.Find("Scaler").transform.position);
		Assert.Equal(0, GameObject.Find("chairs").transform.localPosition.x);
		Assert.Equal(0, GameObject.Find("wall").transform.localPosition.x);
		Assert.Equal(0, GameObject.Find("barellAndBanner").transform.localPosition.x);
		Assert.False(Game.Active("ShadowScaler") || Game.Active("cameraOverlay"));
	}

	[Fact]
	public void J2_IntroSlideRunsAndATapSkipsIt()
	{
		Game.Start("startAnimation=1 " + AllUnlocked);
		Assert.True(GameObject.Find("Intro").GetComponent<AudioSource>().isPlaying);
		Game.Do("wait 13");
		AssertFinalLayout();

		Game.Start("startAnimation=1 " + AllUnlocked);
		// Taps at 1 s and 1.5 s end the intro early, and 2.5 s later the final layout holds, the
		// intro audio has stopped and TaverneAtmo plays. "no network" must be logged exactly once.
		Game.Do("wait 1", "tap", "wait 0.5", "tap", "wait 2.5");
		AssertFinalLayout();
		Assert.Single(Engine.Lines, "[log] no network");
		Assert.False(GameObject.Find("Intro").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("TaverneAtmo").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TapAfterTheFinalMovesBeginSkipsNothing()
	{
		Game.Start("startAnimation=1 " + AllUnlocked);
		// A tap at 7.5 s is ignored: TaverneAtmo is never logged, and the intro audio still plays
		// 5 s later.
		Game.Do("wait 7.5", "tap", "wait 5");
		Assert.False(Game.Logged("[sound] TaverneAtmo"));
		Assert.True(GameObject.Find("Intro").GetComponent<AudioSource>().isPlaying);
	}

	[Theory]
	[InlineData("btnNormal", "normal", "GameScene")]
	[InlineData("btnDelve", "delve", "GameScene")]
	[InlineData("btnShop", null, "ShopScene")]
	[InlineData("btnTrophy", null, "TrophyScene")]
	[InlineData("btnQuests", null, "QuestScene")]
	[InlineData("btnDungeonBuilder", null, "BuilderSelectionScene")]
	public void J3_ModeButtonSavesItsModeAndLoadsItsScene(string button, string mode, string scene)
	{
		Game.Start(AllUnlocked);
		Game.Do("tap " + button);
		// The tap blocks the menu at once, as checked on btnShop, before the scene loads at the
		// end of the one-second delay. levelToLoad records the scene, and buttons that do not
		// start a game leave gameMode null.
		Assert.False(GameObject.Find("btnShop").GetComponent<BoxCollider>().enabled);
		Game.Do("wait 1");
		Assert.True(Game.Logged("[scene] " + scene));
		Assert.Equal(scene, Game.Pref("levelToLoad"));
		Assert.Equal(mode, Game.Pref("gameMode"));
	}

	[Fact]
	public void PlayStartsTheTutorialAndTheBuilderFadesTheMusic()
	{
		Game.Start();
		Game.Do("tap btnPlay", "wait 1");
		Assert.Equal("tutorial", Game.Pref("gameMode"));
		Assert.True(Game.Logged("[scene] GameScene"));

		Game.Start(AllUnlocked);
		Game.Do("tap btnDungeonBuilder", "wait 1.5");
		// The builder also stores startTrader=1 and has stopped TaverneAtmo by 1.5 s.
		Assert.Equal("1", Game.Pref("startTrader"));
		Assert.False(GameObject.Find("TaverneAtmo").GetComponent<AudioSource>().isPlaying);
	}

	[Theory]
	[InlineData("androidIsUnlocked=1 gameStateSavedconstructed=1", "GameScene")]
	[InlineData("androidIsUnlocked=1", "ConstructedScene")]
	[InlineData("gameStateSavedconstructed=1", "ConstructedScene")]
	[InlineData("isTheLabel=1 androidIsUnlocked=1 gameStateSavedconstructed=1", "GameScene")]
	[InlineData("isTheLabel=1 androidIsUnlocked=1", "ConstructedScene")]
	public void ConstructedGoesToTheSavedGameOnlyWhenUnlocked(string prefs, string scene)
	{
		// Constructed resumes in GameScene only when androidIsUnlocked and a saved constructed
		// game are both set; either one alone opens ConstructedScene. isTheLabel does not change
		// this outcome.
		Game.Start(AllUnlocked + " " + prefs);
		Game.Do("tap btnConstructed", "wait 1");
		Assert.Equal("constructed", Game.Pref("gameMode"));
		Assert.True(Game.Logged("[scene] " + scene));
	}

	[Fact]
	public void TheLabelRoutesDelveQuestsAndBuilderThroughItsCheck()
	{
		Game.Start(AllUnlocked + " isTheLabel=1");
		Game.Do("tap btnDelve", "wait 1");
		Assert.Equal("delve", Game.Pref("gameMode"));
		Assert.True(Game.Logged("[scene] GameScene"));

		Game.Start(AllUnlocked + " isTheLabel=1");
		Game.Do("tap btnDungeonBuilder", "wait 1");
		Assert.Equal("1", Game.Pref("startTrader"));
		Assert.True(Game.Logged("[scene] BuilderSelectionScene"));
	}

	[Fact]
	public void J4_DailyOpensOnceADay()
	{
		Game.Start(AllUnlocked);
		Game.Do("tap btnDaily", "wait 1");
		Assert.True(Game.Logged("[scene] GameScene"));
		Assert.Equal("daily", Game.Pref("gameMode"));
		// A daily start stamps today's date as yyyyMMdd. With today already stamped, the tap loads
		// nothing and shows a message that blocks the menu until it is closed.
		Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Game.Pref("dailyDungeonDay"));

		Game.Start(AllUnlocked + " dailyDungeonDay=" + DateTime.Now.ToString("yyyyMMdd"));
		Game.Do("tap btnDaily", "wait 1.2");
		Assert.False(Game.Logged("[scene] GameScene"));
		Assert.StartsWith("You have played today's daily", Game.Text("messageMenu(Clone)/text"));
		Game.Do("tap btnClose", "wait 1");
		Assert.False(Game.Active("messageMenu(Clone)"));
		Assert.True(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);

		Game.Start(AllUnlocked + " isTheLabel=1");
		Game.Do("tap btnDaily", "wait 1");
		// With isTheLabel, the date is not stored and the menu stays usable after the wait.
		Assert.Null(Game.Pref("dailyDungeonDay"));
		Assert.True(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);
	}

	[Theory]
	[InlineData("btnConstructedLocked", "Unlock 3 special cards to play Constructed.")]
	[InlineData("btnDelveLocked", "Unlock every special card to play Delve.")]
	[InlineData("btnDailyLocked", "Win 10 games to open the Daily Dungeon.")]
	[InlineData("btnDungeonBuilderLocked", "Win 20 games to open the Dungeon Builder.")]
	public void J5_LockedButtonOpensTheLockedMenuUntilItCloses(string button, string text)
	{
		Game.Start("tutrialDone=1");
		Game.Do("tap " + button, "wait 1");
		// Each locked twin opens a menu naming its threshold and blocks the start buttons until
		// that menu closes.
		Assert.Equal(text, Game.Text("lockedMenu(Clone)/text"));
		Assert.False(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);
		Game.Do("tap btnClose", "wait 1");
		Assert.False(Game.Active("lockedMenu(Clone)"));
		Assert.True(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void UnlockMenuRoutineShowsWhatUnlocksTheMode()
	{
		Game.Start("tutrialDone=1");
		// The coroutine is started by name with the mode as its argument. For "delve", it shows
		// the same requirement text as the Delve locked menu, but inside androidUnlockMenu.
		GameObject.Find("StartController").GetComponent<startController>().StartCoroutine("CoOpenUnlockMenu", "delve");
		Game.Do("wait 1");
		Assert.Equal("Unlock every special card to play Delve.", Game.Text("androidUnlockMenu(Clone)/text"));
		Game.Do("tap btnClose", "wait 1");
		Assert.False(Game.Active("androidUnlockMenu(Clone)"));
	}
}
