using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class checkCardUnlockAvailable
{
	/// <summary>
	/// True while the comma-separated "specialCardUnlocked" pref still holds a locked ("0") card.
	/// </summary>
	public static bool CheckIfCardUnlockAvailable()
	{
		string[] parts = ObscuredPrefs.GetString("specialCardUnlocked").Split(new string[] { "," }, StringSplitOptions.None);

		return Array.IndexOf(parts, "0") >= 0;
	}
}
