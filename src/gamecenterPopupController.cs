/*
 * Fills a popup with localized text for either a win streak or a gold score, then slides it in,
 * plays two sounds, holds it, slides it back up and destroys it. Set score, streak and isStreak
 * before calling Display; the coroutine it starts ends with the object's destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gamecenterPopupController : MonoBehaviour {
    public GameObject highscoreText;
    public GameObject goldText;
    public int score;
    public int streak;
    public bool isStreak = false;

    public void Display() {
        if (isStreak) {
            highscoreText.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("game.streakpopup");
        }
        else {
            highscoreText.GetComponent<TMPro.TMP_Text>().text = I2.Loc.ScriptLocalization.Get("game.gamecenterpopup");
        }

        if (isStreak) {
            string mess = string.Empty;
            // Only streaks above 1 take the plural word, so a streak of 3 shows "3 " plus the
            // plural text, while 1 or less takes the singular.
            if (streak > 1) {
                mess = I2.Loc.ScriptLocalization.Get("result.games");
            }
            else {
                mess = I2.Loc.ScriptLocalization.Get("result.game");
            }
            goldText.GetComponent<TMPro.TMP_Text>().text = streak + " " + mess;
        }
        else {
            goldText.GetComponent<TMPro.TMP_Text>().text = score + " " + I2.Loc.ScriptLocalization.Get("game.gold");
        }
        StartCoroutine(CoShow());
    }

    IEnumerator CoShow() {
        float offset = 0;
        // On the iphonex type the offset deepens the drop, moving the target y from -135 to -285.
        if (UIUtility.GetIphoneType () == UIUtility.iPhoneType.iphonex) {
            offset = 150;
        }
        iTween.MoveTo(gameObject, iTween.Hash("y", -(135 + offset), "islocal", true, "easeType", "easeOutBounce", "time", 0.5f));

        AudioController.Play("menuAppear");
        yield return new WaitForSeconds(0.5f);

        AudioController.Play("highscore");
        yield return new WaitForSeconds(3.0f);
        iTween.MoveTo(gameObject, iTween.Hash("y", 350, "islocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.3f));
        // Waiting 0.4 seconds outlasts the 0.3-second exit tween, so the object is destroyed only
        // after it finishes moving away.
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
}
