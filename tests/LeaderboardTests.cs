/*
 * Checks the leaderboard rows of four layouts (Game Center and Google Play, gold and streak)
 * against players registered in the two player tables. Row starts the host, registers the local
 * player Me and a player p2, then instantiates the named layout. p2 has a punctuated alias and a
 * 96x96 photo in both tables. A test sets the row's score, calls Display and advances the engine.
 * AssertPlayerShown holds what a row must show once p2 is found.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
	static GameObject Row(string layout)
	{
		Game.Start();
		// The local player has no photo, so rows for it are expected to keep the userIcon
		// placeholder.
		GameCenterManager.Player = GameCenterManager.Players["local"] = new GK_Player { Id = "local", Alias = "Me" };
		GameCenterManager.Players["p2"] = new GK_Player { Id = "p2", Alias = "Ann-Marie O'Neil!", SmallPhoto = new Texture2D(96, 96) };
		GooglePlayManager.Instance.players["p2"] = new GooglePlayerTemplate { playerId = "p2", name = "Ann-Marie O'Neil!", icon = new Texture2D(96, 96) };
		return (GameObject)Object.Instantiate(Resources.Load(layout));
	}

	static string Text(GameObject row, string part) => row.transform.Find(part).GetComponent<TMP_Text>().text;

	static string[] Icons(GameObject row) => Enumerable.Range(1, 5).Select(i => row.transform.Find("cardIcon" + i).GetComponent<tk2dSprite>().spriteName).ToArray();

	static void AssertPlayerShown(GameObject row)
	{
		// "Ann-Marie O'Neil!" loses its hyphen, apostrophe and exclamation mark. The 96-pixel
		// photo is shown as a single 150 by 150 sliced sprite at sorting order 4, in place of
		// userIcon.
		Assert.Equal("AnnMarie ONeil", Text(row, "userName"));
		tk2dSlicedSprite photo = row.transform.Find("userImg").GetComponentsInChildren<tk2dSlicedSprite>().Single();
		Assert.Equal((150f, 150f, 4), (photo.dimensions.x, photo.dimensions.y, photo.SortingOrder));
		Assert.Null(row.transform.Find("userIcon"));
	}

	[Fact]
	public void J22_RowsShowRankGoldCardsAndPlayer()
	{
		GameObject row = Row("trophyListItem");
		// After its leading 1, the packed score splits into three digits of gold and five
		// three-digit card codes. Here 1 042 003 007 011 013 002 gives gold 42 and codes 3, 7, 11,
		// 13 and 2, shown as swipe, stab, chaos, champion and buff. Rank 1 shows the crown.
		row.GetComponent<trophyListItemController>().score = new GK_Score { PlayerId = "p2", LongScore = 1042003007011013002, Rank = 1 };
		row.GetComponent<trophyListItemController>().Display();
		Engine.Run(0.1f);
		Assert.Equal(("1", "42", true), (Text(row, "userRank"), Text(row, "userGold"), row.transform.Find("userCrown").gameObject.activeSelf));
		Assert.Equal(new[] { "swipe", "stab", "chaos", "champion", "buff" }, Icons(row));
		AssertPlayerShown(row);

		row = Row("trophyListItemAndroid");
		row.GetComponent<trophyListItemControllerAndroid>().score = new GPScore { PlayerId = "p2", LongScore = 1042003007011013002, Rank = 2 };
		row.GetComponent<trophyListItemControllerAndroid>().Display();
		Engine.Run(0.1f);
		// Rank 2 hides the crown; the Android row reads the same packed score the same way.
		Assert.Equal(("2", "42", false), (Text(row, "userRank"), Text(row, "userGold"), row.transform.Find("userCrown").gameObject.activeSelf));
		Assert.Equal(new[] { "swipe", "stab", "chaos", "champion", "buff" }, Icons(row));
		AssertPlayerShown(row);

		row = Row("trophyListItemStreak");
		row.GetComponent<trophyListItemStreakController>().score = new GK_Score { PlayerId = "local", LongScore = 12, Rank = 3 };
		row.GetComponent<trophyListItemStreakController>().Display();
		Engine.Run(0.1f);
		// A streak score is a depth, shown here as "Depth 12 complete".
		Assert.Equal(("Depth 12 complete", "Me"), (Text(row, "userGold"), Text(row, "userName")));
		Assert.NotNull(row.transform.Find("userIcon"));

		row = Row("trophyListItemStreakAndroid");
		row.GetComponent<trophyListItemStreakControllerAndroid>().score = new GPScore { PlayerId = "p2", LongScore = 7, Rank = 1 };
		row.GetComponent<trophyListItemStreakControllerAndroid>().Display();
		Engine.Run(0.1f);
		Assert.Equal("Depth 7 complete", Text(row, "userGold"));
		AssertPlayerShown(row);
	}

	[Fact]
	public void PlayerLoadedAfterDisplayIsShown()
	{
		GameObject streak = Row("trophyListItemStreak");
		// p3 is in neither table when Display runs, and p2 is taken out of the Google Play table,
		// so at first neither row has a player to show.
		streak.GetComponent<trophyListItemStreakController>().score = new GK_Score { PlayerId = "p3", LongScore = 7, Rank = 2 };
		streak.GetComponent<trophyListItemStreakController>().Display();
		GameObject android = (GameObject)Object.Instantiate(Resources.Load("trophyListItemStreakAndroid"));
		android.GetComponent<trophyListItemStreakControllerAndroid>().score = new GPScore { PlayerId = "p2", LongScore = 7, Rank = 2 };
		GooglePlayerTemplate late = GooglePlayManager.Instance.players["p2"];
		GooglePlayManager.Instance.players.Remove("p2");
		android.GetComponent<trophyListItemStreakControllerAndroid>().Display();
		Engine.Run(0.1f);
		// Adding the players after Display and advancing the engine again must be enough for both
		// rows to show them.
		GameCenterManager.Players["p3"] = GameCenterManager.Players["p2"];
		GooglePlayManager.Instance.players["p2"] = late;
		Engine.Run(0.1f);
		AssertPlayerShown(streak);
		AssertPlayerShown(android);
	}

	/// <summary>
	/// The first row has gold 000 and codes 000 to 004; the second has gold 999 and codes 013 down
	/// to 009, each code naming the card listed in its place.
	/// </summary>
	[Theory]
	[InlineData(1000000001002003004L, "0", new[] { "headhunt", "shield", "buff", "swipe", "poisen" })]
	[InlineData(1999013012011010009L, "999", new[] { "champion", "faith", "chaos", "feast", "tame" })]
	public void PackedScoreSlicesIntoGoldAndFiveCards(long packed, string gold, string[] cards)
	{
		GameObject row = Row("trophyListItem");
		row.GetComponent<trophyListItemController>().score = new GK_Score { PlayerId = "local", LongScore = packed, Rank = 1 };
		row.GetComponent<trophyListItemController>().Display();
		Assert.Equal(gold, Text(row, "userGold"));
		Assert.Equal(cards, Icons(row));
		Assert.NotNull(row.transform.Find("userIcon"));
	}
}
