using UnityEngine;

/// <summary>
/// The game scene's controller, as far as the cards use it: the headhunt count, the sorting
/// layers handed out to cards lifted to the top, and the quest box.
/// </summary>
public class gameController : MonoBehaviour
{
	public int headhuntAmount;

	private int highestSortLayer = 4;

	/// <summary>
	/// Each call hands out a layer 10 above the last, starting above a resting card's layer 4,
	/// more than the 9 a card needs for its parts.
	/// </summary>
	public int GetNextHighestSortLayer()
	{
		highestSortLayer += 10;
		return highestSortLayer;
	}

	/// <summary>
	/// Shows the quest's text in a box that removes itself after a time, headed as new or done.
	/// </summary>
	public void DisplayQuestBox(bool isNew, bool isDone, int questNumber)
	{
		GameObject questBox = Instantiate(Resources.Load("questBox")) as GameObject;
		questBox.transform.parent = transform;
		questBox.transform.localPosition = new Vector3(0, 0, -5);

		string title = string.Empty;

		if (isDone)
		{
			title = I2.Loc.ScriptLocalization.Get("quest.done");
		}
		else if (isNew)
		{
			title = I2.Loc.ScriptLocalization.Get("quest.new");
		}

		questBox.transform.Find("text").GetComponent<TMPro.TMP_Text>().SetText(title + "\n" + I2.Loc.ScriptLocalization.Get("quest.avatarTop" + questNumber));
		AudioController.Play("menuAppear");
	}
}
