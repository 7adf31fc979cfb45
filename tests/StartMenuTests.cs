/*
 * Checks which start-menu buttons appear for a given progress, read from the preferences passed to
 * Game.Start. Without tutrialDone, only the play button shows. With it, each mode shows either its
 * button or a locked twin whose caption counts progress toward a threshold.
 */
using UnityEngine;
using Xunit;

public class StartMenuTests
{
	static readonly string[] modeButtons = { "btnNormal", "btnConstructed", "btnDelve", "btnDaily", "btnDungeonBuilder", "btnQuests", "btnShop", "btnTrophy" };

	[Fact]
	public void J1_MenuOpensWithButtonsByProgress()
	{
		Game.Start("music=0");
		// With music=0, none of the four sources plays, although each one exists.
		Assert.All(new[] { "TaverneAtmo", "Intro", "MusicGame", "MusicTrader" }, a => Assert.False(GameObject.Find(a).GetComponent<AudioSource>().isPlaying));

		Game.Start("music=1");
		Assert.True(Game.Active("btnPlay"));
		Assert.All(modeButtons, b => Assert.False(Game.Active(b)));
		Assert.True(Game.Active("TaverneAtmo") && Game.Active("Intro") && Game.Active("MusicGame") && Game.Active("MusicTrader"));
		Assert.True(GameObject.Find("TaverneAtmo").GetComponent<AudioSource>().isPlaying);
		Assert.False(Game.Active("unlockKeyIcon"));

		// The card count in the captions is the number of 1 entries minus five: seven 1s give 2 of
		// 3 for Constructed and 2 of 9 for Delve. Daily and the builder count totalWins against 10
		// and 20.
		Game.Start("tutrialDone=1 specialCardUnlocked=1,1,1,1,1,1,1,0 totalWins=4 totalGold=120", "1125x2436");
		Assert.False(Game.Active("btnPlay"));
		Assert.Equal("Normal", Game.Text("normalButtonText"));
		Assert.Equal("2/3", Game.Text("constructedLockedButtonText"));
		Assert.Equal("2/9", Game.Text("delveLockedButtonText"));
		Assert.Equal("4/10", Game.Text("dailyLockedButtonText"));
		Assert.Equal("4/20", Game.Text("builderLockedButtonText"));
		Assert.False(Game.Active("btnConstructed") || Game.Active("btnDelve") || Game.Active("btnDaily") || Game.Active("btnDungeonBuilder"));
		Assert.EndsWith(">120", Game.Text("goldInfoText"));
		Assert.Equal(new Vector3(-325, -1707, -1), GameObject.Find("goldInfoText").transform.localPosition);
		Assert.True(Game.Active("unlockKeyIcon"));
	}

	[Fact]
	public void UnlockCountsOpenEachModeAtItsThreshold()
	{
		// Thirteen 1s give 8, which opens Constructed but falls one short of Delve, and 19 wins
		// open Daily but not the builder. Fourteen 1s with 20 wins open both.
		Game.Start("tutrialDone=1 specialCardUnlocked=1,1,1,1,1,1,1,1,1,1,1,1,1 totalWins=19");
		Assert.Equal("Constructed", Game.Text("constructedButtonText"));
		Assert.Equal("8/9", Game.Text("delveLockedButtonText"));
		Assert.Equal("Daily", Game.Text("dailyButtonText"));
		Assert.Equal("19/20", Game.Text("builderLockedButtonText"));
		Assert.False(Game.Active("btnConstructedLocked") || Game.Active("btnDailyLocked"));

		Game.Start("tutrialDone=1 specialCardUnlocked=1,1,1,1,1,1,1,1,1,1,1,1,1,1 totalWins=20");
		Assert.Equal("Delve", Game.Text("delveButtonText"));
		Assert.Equal("Dungeon Builder", Game.Text("builderButtonText"));
		Assert.False(Game.Active("btnDelveLocked") || Game.Active("btnDungeonBuilderLocked"));

		// No stored list counts as -5 unlocked.
		Game.Start("tutrialDone=1");
		Assert.Equal("-5/3", Game.Text("constructedLockedButtonText"));
	}
}
