/*
 * Checks what the game sends and reads at start when it can reach the stub server through an HTTP
 * proxy. The static fields start the server once on a free port and point its message file at a
 * temp file. Message rewrites that file before a start, and the server reads it anew for each
 * request. Scores picks the score lines out of the engine log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	static readonly string proxy = "http://127.0.0.1:" + Server.Start(0);
	/// <summary>
	/// Static fields are set in text order, so this runs after the server has started; since the
	/// server reads MessageFile per request, the change still takes effect.
	/// </summary>
	static readonly string message = Server.MessageFile = Path.GetTempFileName();

	/// <summary>
	/// High scores are stored but none is marked synched, with sign-in done before and the tutorial
	/// done.
	/// </summary>
	const string Unsynced = "tutrialDone=1 playerAuthBefore=1 lastHighscoreAndroidnormal=1042003007011013002 lastHighscoreAndroidconstructed=1010001002003004005 androidLastDelveHighscore=12";

	static void Message(string date, string text) => File.WriteAllText(message, "{\"message\":[{\"data\":[{\"date\":\"" + date + "\",\"message\":\"" + text + "\"}]}]}");

	static string[] Scores() => Engine.Lines.Where(l => l.StartsWith("[score]")).ToArray();

	[Fact]
	public void J6_OnlineStartSendsScoresAndDailyResultOnce()
	{
		Message("2026-12-01", "Welcome");
		Game.Start(Unsynced + " dailyResult=350 dailyDungeonDay=20200101 username=Bob", proxy: proxy);
		Game.Do("wait 1");
		Assert.Equal(new[] { "[score] YOUR_NORMAL_LEADERBOARD_ID 1042003007011013002", "[score] YOUR_CONSTRUCTED_LEADERBOARD_ID 1010001002003004005", "[score] YOUR_DELVE_LEADERBOARD_ID 12" }, Scores());
		Assert.True(Game.Logged("[sign-in] Google Play connected"));
		Assert.Equal("1", Game.Pref("lastHighscoreSynchedAndroidnormal"));
		Assert.Equal("1", Game.Pref("lastHighscoreSynchedAndroidconstructed"));
		Assert.Equal("1", Game.Pref("androidLastDelveHighscoreSynched"));
		Assert.Equal("20200101", Game.Pref("dailyResultSentDay"));
		Assert.Equal("2026-12-01", Game.Pref("lastCheckedTime"));
		Assert.False(Game.Active("messageMenu(Clone)"));

		// Starting again on the same prefs file must send no scores, since the first run saved the
		// synched flags.
		Host.Start(new[] { "--prefs", Game.PrefsFile });
		Game.Do("wait 1");
		Assert.Empty(Scores());

		// A result for a new day is sent, and dailyResultSentDay moves to that day.
		File.AppendAllText(Game.PrefsFile, "\ndailyResult=25\ndailyDungeonDay=20200102");
		Host.Start(new[] { "--prefs", Game.PrefsFile });
		Game.Do("wait 1");
		Assert.Equal("20200102", Game.Pref("dailyResultSentDay"));
	}

	[Fact]
	public void ConstructedIsSentFirstOnceNormalIsSynced()
	{
		// With normal already synched, only constructed and delve are sent.
		Game.Start(Unsynced + " lastHighscoreSynchedAndroidnormal=1", proxy: proxy);
		Game.Do("wait 1");
		Assert.Equal(new[] { "[score] YOUR_CONSTRUCTED_LEADERBOARD_ID 1010001002003004005", "[score] YOUR_DELVE_LEADERBOARD_ID 12" }, Scores());

		// With no stored normal score, nothing is marked synched for it.
		Game.Start("tutrialDone=1 playerAuthBefore=1 androidLastDelveHighscore=12", proxy: proxy);
		Game.Do("wait 1");
		Assert.Equal(new[] { "[score] YOUR_DELVE_LEADERBOARD_ID 12" }, Scores());
		Assert.Null(Game.Pref("lastHighscoreSynchedAndroidnormal"));
	}

	[Fact]
	public void WithoutNetworkOrSignInNothingIsSent()
	{
		// Without a proxy the game logs no network.
		Game.Start(Unsynced + " dailyResult=350 dailyDungeonDay=20200101");
		Game.Do("wait 1");
		Assert.True(Game.Logged("[log] no network"));
		Assert.Empty(Scores());
		Assert.Null(Game.Pref("dailyResultSentDay"));

		// A proxy at port 1 is expected to fail, so nothing is sent and no message date is stored.
		Game.Start("tutrialDone=1 lastHighscoreAndroidnormal=5", proxy: "http://127.0.0.1:1");
		Game.Do("wait 1");
		Assert.Empty(Scores());
		Assert.Null(Game.Pref("lastCheckedTime"));

		// Here the network works but playerAuthBefore is absent, and still no score is sent.
		Game.Start("tutrialDone=1 lastHighscoreAndroidnormal=5", proxy: proxy);
		Game.Do("wait 1");
		Assert.Empty(Scores());
	}

	/// <summary>
	/// The stored date is 2026-12-01. The same date shows nothing, and a new date whose text is
	/// empty shows nothing. A new date with real text opens messageMenu. In each case the stored
	/// date becomes the server's.
	/// </summary>
	[Theory]
	[InlineData("2026-12-01", "Welcome", false)]
	[InlineData("2026-12-14", "empty", false)]
	[InlineData("2026-12-14", "Double gold!", true)]
	public void ServerMessageShowsOnlyANewDate(string date, string text, bool shown)
	{
		Message(date, text);
		Game.Start("tutrialDone=1 lastCheckedTime=2026-12-01", proxy: proxy);
		Game.Do("wait 1.2");
		Assert.Equal(shown, Game.Active("messageMenu(Clone)"));
		Assert.Equal(date, Game.Pref("lastCheckedTime"));
		if (shown)
		{
			Assert.Equal(text, Game.Text("messageMenu(Clone)/text"));
		}
	}
}
