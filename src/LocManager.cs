using UnityEngine;
using TMPro;

/// <summary>
/// Holds the fonts for the languages that the standard font cannot show.
/// </summary>
public class LocManager
{
	private static LocManager instance;

	public TMP_FontAsset RussianFont;
	public TMP_FontAsset KoreanFont;
	public TMP_FontAsset JapaneseFont;
	public TMP_FontAsset ChineseTraditional;
	public TMP_FontAsset ChineseSimplified;

	public static LocManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LocManager();
				instance.RussianFont = Resources.Load("Fonts/RussianFont", typeof(TMP_FontAsset)) as TMP_FontAsset;
				instance.KoreanFont = Resources.Load("Fonts/KoreanFont", typeof(TMP_FontAsset)) as TMP_FontAsset;
				instance.JapaneseFont = Resources.Load("Fonts/JapaneseFont", typeof(TMP_FontAsset)) as TMP_FontAsset;
				instance.ChineseTraditional = Resources.Load("Fonts/ChineseTraditional", typeof(TMP_FontAsset)) as TMP_FontAsset;
				instance.ChineseSimplified = Resources.Load("Fonts/ChineseSimplified", typeof(TMP_FontAsset)) as TMP_FontAsset;
			}
			return instance;
		}
	}

	/// <summary>
	/// A swapped font brings its own material; the look of the text's old material is copied onto
	/// a copy of it, so the text keeps its style in the new font.
	/// </summary>
	public void CheckFontStyle(TMP_Text text, Material material)
	{
		if (material != null && text.fontMaterial != material)
		{
			Material styled = new Material(text.fontMaterial);
			styled.CopyPropertiesFromMaterial(material);
			text.fontMaterial = styled;
		}
	}
}
