using UnityEngine;
using System.Collections;

/// <summary>
/// Popup that shows a message: Setup drops it in, and its close button slides it out, gives the
/// "button" colliders back and removes it. Set message before calling Setup.
/// </summary>
public class messageMenuController : MonoBehaviour
{
	public string message;
	public TMPro.TMP_Text text;
	public GameObject btnClose;

	public virtual void Setup()
	{
		text.SetText(message);

		btnClose.GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
		btnClose.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "Close";

		AudioController.Play("menuAppear");
		iTween.MoveTo(gameObject, iTween.Hash("y", -960, "islocal", true, "easeType", "easeOutBounce", "time", 1.0f));
	}

	public void Close()
	{
		StartCoroutine(CoClose());
	}

	IEnumerator CoClose()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 1900, "islocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.7f));

		yield return new WaitForSeconds(0.8f);

		UIUtility.ToggleButtons(true);
		Destroy(gameObject);
	}
}
