// The example: does for cards what the game scene would. In the game scene it makes the game
// controller and the "Pool", spawns a card for each "type" or "type/amount" argument, sets it up
// and prints its label, number, sprites and colours. With "row", it does the trophy scene's part
// for one Game Center leaderboard row of a packed score and a rank, and prints the row.
//   dotnet run --project example -- M/7 shield/8 tamed/4
//   dotnet run --project example -- row 1042003007011013002 1
using System;
using System.Linq;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Example
{
	public static void Main(string[] args)
	{
		Engine.Reset();
		if (args.Length == 3 && args[0] == "row")
		{
			Row(long.Parse(args[1]), int.Parse(args[2]));
			return;
		}
		SceneManager.LoadScene("GameScene");
		new GameObject("GameController").AddComponent<gameController>();
		new GameObject("Pool").AddComponent<SpawnPool>();
		Transform prefab = ((GameObject)Resources.Load("card")).transform;

		foreach (string type in args)
		{
			cardData card = PoolManager.Pools["Pool"].Spawn(prefab).GetComponent<cardData>();
			card.cardType = type;
			card.SetupCard(type);
			Engine.Run(1);
			Console.WriteLine(type + ": label \"" + card.cardTextText.text + "\" " + card.cardTextText.color + ", number \"" + card.numberText.text + "\" " + card.numberText.color
				+ ", picture " + card.cardImg.GetComponent<tk2dSprite>().spriteName + ", icon " + card.iconTop.GetComponent<tk2dSprite>().spriteName + " " + card.iconTop.GetComponent<tk2dSprite>().color);
		}
	}

	static void Row(long packed, int rank)
	{
		SceneManager.LoadScene("TrophyScene");
		GameCenterManager.Player = new GK_Player { Id = "local", Alias = "Ann-Marie!", SmallPhoto = new Texture2D(96, 96) };
		GameCenterManager.Players["local"] = GameCenterManager.Player;
		trophyListItemController row = ((GameObject)Object.Instantiate(Resources.Load("trophyListItem"))).GetComponent<trophyListItemController>();
		row.score = new GK_Score { PlayerId = "local", LongScore = packed, Rank = rank };
		row.Display();
		Engine.Run(0.1f);

		foreach (Transform part in row.transform)
		{
			TMP_Text text = part.GetComponent<TMP_Text>();
			tk2dBaseSprite sprite = part.GetComponent<tk2dBaseSprite>() ?? part.GetComponentsInChildren<tk2dBaseSprite>().FirstOrDefault();
			if (part.gameObject.activeSelf)
			{
				Console.WriteLine(part.name + (text != null ? " \"" + text.text + "\"" : string.Empty) + (sprite != null ? " " + sprite.spriteName : string.Empty));
			}
		}
	}
}
