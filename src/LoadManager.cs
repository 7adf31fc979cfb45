using UnityEngine.SceneManagement;

public class LoadManager
{
	/// <summary>
	/// The name of the scene that is loaded now.
	/// </summary>
	public static string GetCurrentScene()
	{
		return SceneManager.GetActiveScene().name;
	}
}
