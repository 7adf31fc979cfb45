// The example: does for cards what the game scene would. In the game scene it makes the game
// controller and the "Pool", spawns a card for each "type" or "type/amount" argument, sets it up
// and prints its label, number, sprites and colours.
//   dotnet run --project example -- M/7 shield/8 tamed/4
using System;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
	public static void Main(string[] args)
	{
		Engine.Reset();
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
}
