// Stand-in for the TextMesh Pro plug-in (TMPro): text components that keep their text, colour,
// font and material, and measure text by a fixed width a character. Only the members the scripts
// use.
using UnityEngine;

namespace TMPro
{
	/// <summary>A font: an empty asset with its own material.</summary>
	public class TMP_FontAsset : MonoBehaviour
	{
		Material fontMaterial;

		public Material material => fontMaterial ?? (fontMaterial = new Material(name + " Material"));
	}

	public class TMP_Text : MonoBehaviour
	{
		/// <summary>The width and height that GetPreferredValues gives each character.</summary>
		public const float CharacterWidth = 30;
		public const float LineHeight = 50;

		TMP_FontAsset currentFont;
		Material currentMaterial;

		public string text { get; set; } = string.Empty;

		public Color color { get; set; } = new Color(1, 1, 1);

		public bool isRightToLeftText { get; set; }

		/// <summary>Setting the font also sets its material, as the plug-in does.</summary>
		public TMP_FontAsset font
		{
			get => currentFont;
			set
			{
				currentFont = value;
				currentMaterial = value?.material;
			}
		}

		public Material fontMaterial { get => currentMaterial; set => currentMaterial = value; }

		public Material material { get => currentMaterial; set => currentMaterial = value; }

		public void SetText(string value) => text = value;

		public Vector2 GetPreferredValues(string value) => new Vector2(value.Length * CharacterWidth, LineHeight);
	}

	public class TextMeshPro : TMP_Text { }

	public class TMP_SubMesh : MonoBehaviour
	{
		public Renderer renderer => GetComponent<Renderer>();
	}
}
