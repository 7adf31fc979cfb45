using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Holoville.HOTween;

/// <summary>
/// One object kept across scenes that covers the screen with a black sprite: it fades away when a
/// scene starts and back in before the next one loads.
/// </summary>
public class SceneTransitionManager : MonoBehaviour
{
	private static SceneTransitionManager instance;

	public float fadeTime = 0.5f;

	private tk2dSlicedSprite fader;

	public static SceneTransitionManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject("SceneTransitionManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<SceneTransitionManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		fader = gameObject.AddComponent<tk2dSlicedSprite>();
		fader.dimensions = new Vector2(Screen.width, Screen.height);
		fader.color = new Color(0, 0, 0, 0);
		fader.SortingOrder = 1000;
	}

	public IEnumerator CoStartScene()
	{
		fader.color = new Color(0, 0, 0, 1);
		HOTween.To(fader, fadeTime, new TweenParms().Prop("color", new Color(0, 0, 0, 0)));

		yield return new WaitForSeconds(fadeTime);
	}

	/// <summary>
	/// Fades to black, then loads the scene saved as "levelToLoad".
	/// </summary>
	public IEnumerator CoEndScene()
	{
		HOTween.To(fader, fadeTime, new TweenParms().Prop("color", new Color(0, 0, 0, 1)));

		yield return new WaitForSeconds(fadeTime);

		SceneManager.LoadScene(ObscuredPrefs.GetString("levelToLoad"));
	}
}
