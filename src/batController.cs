using UnityEngine;

/// <summary>
/// The bat on the settings button: it hangs idle on the start menu and spreads its wings while
/// the settings menu is open.
/// </summary>
public class batController : MonoBehaviour
{
	public void Active()
	{
		GetComponent<tk2dSprite>().SetSprite("batActive");
	}

	public void Idle()
	{
		GetComponent<tk2dSprite>().SetSprite("batIdle");
	}
}
