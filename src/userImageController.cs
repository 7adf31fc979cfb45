/*
 * Turns a Game Center player's small photo into a tk2d sliced sprite under this object. The sprite
 * is anchored at its upper left, drawn at sorting order 4, and has no border and a fixed 150 by
 * 150 size, whatever the texture's size. Each ShowImage call adds another child.
 */
using SimpleJSON;
using UnityEngine;
using UnityWebSocket;

public class userImageController : MonoBehaviour
{
	private Texture2D image;
	
	public void ShowImage (GK_Player player) {
		image = player.SmallPhoto;
		
		GameObject userImg = tk2dBaseSprite.CreateFromTexture<tk2dSlicedSprite>(image, tk2dSpriteCollectionSize.ForTk2dCamera(), new Rect(0,0,image.width,image.height), new Vector2(0,0));
		userImg.transform.parent = gameObject.transform;
		userImg.transform.localScale = new Vector3(1, 1, 1);
		userImg.transform.localPosition = new Vector3(0, 0, 0);
		userImg.GetComponent<tk2dSlicedSprite>().anchor = tk2dBaseSprite.Anchor.UpperLeft;
		userImg.GetComponent<tk2dSlicedSprite>().SortingOrder = 4;
		userImg.GetComponent<tk2dSlicedSprite>().SetBorder(0,0,0,0);
		userImg.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(150,150);
		
	}
}
