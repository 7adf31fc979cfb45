using System.Collections.Generic;

public class specialCardTypes
{
	/// <summary>
	/// The special card types in the order the leaderboard scores index them; each name is the
	/// sprite that cardData.SetupCard draws for it.
	/// </summary>
	public static List<string> cardTypes = new List<string>
	{
		"headhunt", "shield", "buff", "swipe", "poisen", "doom", "bribe", "stab", "heist", "tame", "feast", "chaos", "faith", "champion"
	};
}
