// Stand-in for the 2D Toolkit plug-in (tk2d): sprites that record their colour, scale, sorting
// order and sprite name, sprite collections as empty assets, and the UI button and text input.
// Only the members the scripts use.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteCollectionSize
{
	public static tk2dSpriteCollectionSize ForTk2dCamera() => new tk2dSpriteCollectionSize();
}

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		LowerLeft,
		LowerCenter,
		LowerRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		UpperLeft,
		UpperCenter,
		UpperRight
	}

	public Color color { get; set; } = new Color(1, 1, 1);

	public Vector3 scale { get; set; } = new Vector3(1, 1, 1);

	public int SortingOrder { get; set; }

	/// <summary>The name of the sprite shown.</summary>
	public string spriteName { get; set; }

	public bool SetSprite(string name)
	{
		spriteName = name;
		return true;
	}

	public bool SetSprite(tk2dSpriteCollectionData collection, string name) => SetSprite(name);

	/// <summary>A new object holding a sprite of type T made from the texture.</summary>
	public static GameObject CreateFromTexture<T>(Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite
	{
		GameObject go = new GameObject("tk2dSpriteFromTexture");
		go.AddComponent<T>().spriteName = "texture " + texture.width + "x" + texture.height;
		return go;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions { get; set; } = new Vector2(100, 100);

	public Anchor anchor { get; set; } = Anchor.MiddleCenter;

	/// <summary>The borders, left, bottom, right and top.</summary>
	public float[] border { get; private set; } = new float[4];

	public void SetBorder(float left, float bottom, float right, float top) => border = new[] { left, bottom, right, top };
}

/// <summary>A button: a click sends SendMessageOnClickMethodName, with this item, to sendMessageTarget.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = string.Empty;

	/// <summary>The click, as a touch on the button gives it.</summary>
	public void Click()
	{
		if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		}
	}
}

/// <summary>A text field: setting Text sends SendMessageOnTextChangeMethodName to SendMessageTarget.</summary>
public class tk2dUITextInput : MonoBehaviour
{
	public GameObject SendMessageTarget;
	public string SendMessageOnTextChangeMethodName = string.Empty;
	string text = string.Empty;

	public string Text
	{
		get => text;
		set
		{
			text = value;
			if (SendMessageTarget != null && SendMessageOnTextChangeMethodName.Length > 0)
			{
				SendMessageTarget.SendMessage(SendMessageOnTextChangeMethodName, this);
			}
		}
	}
}
