/*
 * Drives the settings menu and the menus reached from it, checking captions, stored preferences
 * and which colliders accept taps. Each test starts the game from space-separated key=value
 * preferences, runs tap, type and wait steps through Game.Do, and reads results back with
 * Game.Text, Game.Pref and scene lookups. OpenSettings adds tutrialDone=1 and waits the 1.5 s the
 * menu needs to settle. Label reads a button caption under the menu's content anchor.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static void OpenSettings(string prefs)
	{
		Game.Start("tutrialDone=1 " + prefs);
		Game.Do("tap btnSettings", "wait 1.5");
	}

	static string Label(string button) => Game.Text("settingsMenu/contentAnchor/" + button + "/text");

	[Fact]
	public void J7_SettingsOpensAndClosesWithTheSettingsButton()
	{
		Game.Start("tutrialDone=1 sound=1");
		// At 0.1 s the menu is still above the screen, with y over 1000; it reaches y 0 only after
		// 1.5 s in total.
		Game.Do("tap btnSettings", "wait 0.1");
		Assert.True(GameObject.Find("settingsMenu").transform.localPosition.y > 1000);
		Game.Do("wait 1.4");
		Assert.Equal(0, GameObject.Find("settingsMenu").transform.localPosition.y);
		Assert.Equal("Settings", Game.Text("settingsMenu/topText"));
		Assert.Equal("Sound on", Label("btnSound"));
		// While the menu is open, btnSettings sits under settingsMenu with its active sprite, and
		// the start buttons stop taking taps. Closing undoes each of these and returns btnSettings
		// under UI at (-512, 9, 0).
		Assert.Equal("settingsMenu", GameObject.Find("btnSettings").transform.parent.name);
		Assert.Equal("batActive", Game.Sprite("btnSettings"));
		Assert.False(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);
		Assert.False(Game.Active("btnUsername"));

		Game.Do("tap btnClose", "wait 0.5");
		Assert.False(Game.Active("settingsMenu"));
		Assert.Equal("UI", GameObject.Find("btnSettings").transform.parent.name);
		Assert.Equal(new Vector3(-512, 9, 0), GameObject.Find("btnSettings").transform.localPosition);
		Assert.Equal("batIdle", Game.Sprite("btnSettings"));
		Assert.True(GameObject.Find("btnSettings").GetComponent<BoxCollider>().enabled);
		Assert.True(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J8_SoundMusicAndEnergyToggle()
	{
		OpenSettings("sound=1 music=1");
		// Each toggle flips its pref between "1" and "0". Sound off sets the Sound volume to 0,
		// music off stops TaverneAtmo, and energy saving drops the frame rate from 60 to 30; a
		// second tap restores all three.
		Game.Do("tap btnSound", "tap btnMusic", "tap btnEnergy", "wait 1.2");
		Assert.Equal("Sound off", Label("btnSound"));
		Assert.Equal("Music off", Label("btnMusic"));
		Assert.Equal("Energy saving on", Label("btnEnergy"));
		Assert.Equal(("0", "0", "1"), (Game.Pref("sound"), Game.Pref("music"), Game.Pref("energySave")));
		Assert.Equal(0, AudioController.categoryVolumes["Sound"]);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.False(GameObject.Find("TaverneAtmo").GetComponent<AudioSource>().isPlaying);

		Game.Do("tap btnSound", "tap btnMusic", "tap btnEnergy", "wait 1.2");
		Assert.Equal(("1", "1", "0"), (Game.Pref("sound"), Game.Pref("music"), Game.Pref("energySave")));
		Assert.Equal("Energy saving off", Label("btnEnergy"));
		Assert.Equal(1, AudioController.categoryVolumes["Sound"]);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(GameObject.Find("TaverneAtmo").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void J9_UsernameKeepsLettersAndDigits()
	{
		OpenSettings("username=Alice");
		Game.Do("tap btnUsername", "wait 1.5");
		Assert.Equal("Alice", Game.Text("preText"));
		Assert.False(GameObject.Find("btnSound").GetComponent<BoxCollider>().enabled);
		// Only letters and digits are kept, so "Bob Smith!7" is stored as "BobSmith7". The
		// settings buttons, blocked while the username menu is open, work again once it closes.
		Game.Do("type TextInput Bob Smith!7", "tap button", "wait 1");
		Assert.Equal("BobSmith7", Game.Pref("username"));
		Assert.False(Game.Active("usernameMenu(Clone)"));
		Assert.True(GameObject.Find("btnSound").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void EmptyUsernameKeepsTheOldOne()
	{
		OpenSettings("username=Alice");
		// Blank input, and input with no letter or digit, both keep "Alice" but still close the
		// menu.
		Game.Do("tap btnUsername", "wait 1.5", "tap button", "wait 1");
		Assert.Equal("Alice", Game.Pref("username"));
		Assert.False(Game.Active("usernameMenu(Clone)"));

		Game.Do("tap btnUsername", "wait 1.5", "type TextInput  !? #", "tap button", "wait 1");
		Assert.Equal("Alice", Game.Pref("username"));
		Assert.False(Game.Active("usernameMenu(Clone)"));
	}

	[Theory]
	[InlineData("5", "4")]
	[InlineData("1", "1")]
	public void J10_DeleteSaveClearsSavesAndLowersDelveScoreAboveOne(string before, string after)
	{
		OpenSettings("gameStateSavednormal=1 gameStateSavedconstructed=1 gameStateSaveddelve=1 delveScore=" + before);
		// All three save flags are zeroed at once, and delveScore drops by one only when it is
		// above 1: 5 becomes 4, while 1 stays 1.
		Game.Do("tap btnDeleteSave");
		Assert.Equal(("0", "0", "0"), (Game.Pref("gameStateSavednormal"), Game.Pref("gameStateSavedconstructed"), Game.Pref("gameStateSaveddelve")));
		Assert.Equal(after, Game.Pref("delveScore"));
	}

	[Fact]
	public void J11_StatisticsShowPlayedRatiosAndStreak()
	{
		OpenSettings("totalGamesPlayed=3 totalGamesWon=1 totalGamesLost=2 normalGamesPlayed=3 normalGamesWon=1 normalGamesLost=2 longestStreak=4");
		Game.Do("tap btnStatistic", "wait 1.5");
		// With 1 win and 2 losses out of 3, the ratio shows 33 and 67 as whole percentages. With
		// no daily prefs, the daily lines read 0 and 0/0.
		Assert.Equal("Games played 3 (1/2)", Game.Text("statisticMenu/gamesPlayed"));
		Assert.Equal("Won/lost % 33/67", Game.Text("statisticMenu/normalRatio"));
		Assert.Equal("Daily played 0 (0/0)", Game.Text("statisticMenu/dailyPlayed"));
		Assert.Equal("Won/lost % 0/0", Game.Text("statisticMenu/dailyRatio"));
		Assert.Equal("Longest streak 4", Game.Text("statisticMenu/longestStreak"));
		Game.Do("tap btnClose", "wait 0.5");
		Assert.False(Game.Active("statisticMenu"));
		Assert.True(GameObject.Find("btnSettings").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void J12_LanguageMenuSetsTheLanguageAndCloses()
	{
		OpenSettings("");
		Game.Do("tap btnLanguage", "wait 1.5");
		// The language picker reuses the statisticMenu object under a new title.
		Assert.Equal("Language", Game.Text("statisticMenu/topText"));
		Assert.True(Game.Active("buttonAnchor/English"));
		Game.Do("tap Russian", "wait 0.5");
		Assert.Equal("Russian", I2.Loc.LocalizationManager.CurrentLanguage);
		Assert.False(Game.Active("statisticMenu"));
		Assert.True(GameObject.Find("btnNormal").GetComponent<BoxCollider>().enabled);
		Game.Do("tap btnSettings", "wait 1.5");
		Assert.Equal("Настройки", Game.Text("settingsMenu/topText"));

		// Restarting through Host from the saved prefs file keeps Russian, while Game.Start with
		// fresh prefs shows English again, so the language follows the stored preferences.
		Host.Start(new[] { "--prefs", Game.PrefsFile });
		Assert.Equal("Обычный", Game.Text("normalButtonText"));
		Game.Start("tutrialDone=1");
		Assert.Equal("Normal", Game.Text("normalButtonText"));
	}

	[Fact]
	public void J13_TutorialStartsAndMoreGamesOpensTheStudio()
	{
		OpenSettings("");
		Game.Do("tap btnMoreGames", "tap btnTutorial", "wait 1");
		Assert.True(Game.Logged("[url] http://www.studio.example/games/"));
		Assert.Equal("tutorial", Game.Pref("gameMode"));
		Assert.True(Game.Logged("[scene] GameScene"));
	}

	[Fact]
	public void J14_TrackedGamesShowInStatistics()
	{
		Game.Start("tutrialDone=1");
		// Calling UpdateStatistic directly with one win and one loss feeds both the normal line
		// and the overall total, giving 2 played (1/1) and 50/50.
		statisticTracker.UpdateStatistic("normal", true);
		statisticTracker.UpdateStatistic("normal", false);
		Game.Do("tap btnSettings", "wait 1.5", "tap btnStatistic", "wait 1.5");
		Assert.Equal("Normal played 2 (1/1)", Game.Text("statisticMenu/normalPlayed"));
		Assert.Equal("Won/lost % 50/50", Game.Text("statisticMenu/normalRatio"));
		Assert.Equal("Games played 2 (1/1)", Game.Text("statisticMenu/gamesPlayed"));
	}
}
