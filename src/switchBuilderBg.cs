/*
 * On screens shorter than 1280 pixels, swaps this sprite to bg drawn at double size.
 */
using UnityEngine;



public class switchBuilderBg : MonoBehaviour
{
	void Awake () {
		if (Screen.height < 1280) {
			tk2dSprite bgSprite = gameObject.GetComponent<tk2dSprite>();
			bgSprite.SetSprite("bg");
			bgSprite.scale = new Vector3(2.0f,2.0f,0);
		}
	}
}
