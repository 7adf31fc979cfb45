using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Language popup; drops in like the statistic menu with a button per language of the terms
/// file, and a choice sets that language and closes it the same way as the statistic menu.
/// </summary>
public class languageController : MonoBehaviour
{
	public TMPro.TMP_Text topText;
	public Transform buttonAnchor;

	void Awake()
	{
		topText.SetText(I2.Loc.ScriptLocalization.Get("language.toptext"));

		List<string> languages = I2.Loc.LocalizationManager.GetAllLanguages();

		for (int i = 0; i < languages.Count; i++)
		{
			GameObject button = Instantiate(Resources.Load("languageButton")) as GameObject;
			button.name = languages[i];
			button.transform.parent = buttonAnchor;
			button.transform.localScale = new Vector3(1, 1, 1);
			button.transform.localPosition = new Vector3(0, -150 * i, 0);
			button.transform.Find("text").GetComponent<TMPro.TMP_Text>().SetText(languages[i]);
			button.GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
			button.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "SelectLanguage";
		}

		AudioController.Play("menuAppear");
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", "easeOutBounce", "time", 1.0f));
	}

	void SelectLanguage(tk2dUIItem button)
	{
		I2.Loc.LocalizationManager.CurrentLanguage = button.name;
		StartCoroutine(CoClose());
	}

	private IEnumerator CoClose()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 1845, "islocal", true, "easeType", "easeOutQuad", "time", 0.4f));
		UIUtility.ToggleButtons(true);

		yield return new WaitForSeconds(0.4f);

		GameObject btnSettings = GameObject.Find("btnSettings");
		btnSettings.GetComponent<BoxCollider>().enabled = true;
		btnSettings.GetComponent<batController>().Idle();
		Destroy(gameObject);
	}
}
