/*
 * Shows a text bubble at a given local position with a drop-in and fade-in. The text and sprite
 * start transparent, 40 units above the target. iTween then bounces the object down while HOTween
 * raises both alphas to 1, all over 0.5 s.
 */
using SimpleJSON;
using UnityEngine;
using Holoville.HOTween;

public class tutorialBubbleController : MonoBehaviour
{	
	
	public TMPro.TMP_Text bubbleText;
	public tk2dSlicedSprite shadow;
	
	public void CreateTutorialBubble (string text, float xPos, float yPos) {
		gameObject.name = "tutorialBubble";
		
		tk2dSlicedSprite bubbleSprite = gameObject.GetComponent<tk2dSlicedSprite>();
		
		bubbleText.text = text;
		gameObject.transform.localPosition = new Vector3(xPos, yPos, 0);				
		bubbleSprite.color = new Color(bubbleSprite.color.r, bubbleSprite.color.g, bubbleSprite.color.b, 0);	
		bubbleText.color = new Color(bubbleText.color.r, bubbleText.color.g, bubbleText.color.b, 0);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y+40, gameObject.transform.localPosition.z);
		// The target reads the already raised y, so the bubble lands back on yPos: yPos 100 starts
		// at 140 and ends at 100.
		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y-40, "islocal", true, "easeType", "easeOutBounce", "time", 0.5f));
		HOTween.To(bubbleSprite, 0.5f, new TweenParms().Prop("color", new Color(bubbleSprite.color.r, bubbleSprite.color.g, bubbleSprite.color.b, 1)));
		HOTween.To(bubbleText, 0.5f, new TweenParms().Prop("color", new Color(bubbleText.color.r, bubbleText.color.g, bubbleText.color.b, 1)));	
		
	}
}
