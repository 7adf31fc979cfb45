/*
 * Static screen and shake helpers: ratio and size values read from Screen on each call, exact
 * resolution matching into iPhoneType, tag-wide collider toggling, and a shake coroutine. The only
 * shared state is canShake, which CoShake holds false while it runs, so an overlapping call ends
 * at once without moving anything.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIUtility : MonoBehaviour
{	
	
	public enum iPhoneType {
		iphone4,
		iphone5,
		iphone678,
		iphone678plus,
        iphonex
	}
	
	public static bool canShake = true;
	
	public static int GetScreenHeight () {

		float screenRatio = Screen.height / (float)Screen.width;
		// Rounding to one decimal first means 1080 wide by 1920 high gives 1.78, then 1.8, so
		// 2272; 640 by 960 gives 1.5, so 1920.
		screenRatio = Mathf.Round(screenRatio*10)/10;
		int height = 2272;
		if (screenRatio <= 1.5f) {
			height = 1920;
		}
		return height;
	}
	
	public static void ToggleButtons (bool active, string tag = "button") {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag(tag);
        foreach (GameObject btn in buttons)
        {
            // Every object with the tag needs a BoxCollider, or this line throws.
            btn.GetComponent<BoxCollider>().enabled = active;
        }
	}
	
	public static float GetScreenRatio () {
		return Screen.height / (float)Screen.width;
	}
	
	public static float GetScreenOffset () {
		// Example: width 1280 and height 2560 give |2560 - 2272| = 288.
		float ScreenOffset = Mathf.Abs(Screen.height - 2272 * (Screen.width / 1280f));
		return ScreenOffset;
	}
	
	public static iPhoneType GetIphoneType () {
		
        // Any resolution not matched below stays iphone4; the pairs checked never overlap, so at
        // most one branch applies.
        iPhoneType type = iPhoneType.iphone4;
		
		if (Screen.height == 960 && Screen.width == 640) {
			type = iPhoneType.iphone4;
		}
		if (Screen.height == 1136 && Screen.width == 640) {
			type = iPhoneType.iphone5;
		}		
		if (Screen.height == 1334 && Screen.width == 750) {
			type = iPhoneType.iphone678;
		}
		if (Screen.height == 2208 && Screen.width == 1242) {
			type = iPhoneType.iphone678plus;
		}
        if (Screen.height == 2436 && Screen.width == 1125)
        {
            type = iPhoneType.iphonex;
        }
        if (Screen.height == 2688 && Screen.width == 1242)
        {
            type = iPhoneType.iphonex;
        }
        if (Screen.height == 1792 && Screen.width == 828)
        {
            type = iPhoneType.iphonex;
        }
        return type;
	}
	
	public static IEnumerator CoShake (float magnitude, float duration, GameObject anker) {		
		if (canShake) {
			canShake = false;
			
			float elapsed = 0;
			Vector3 originalCamPos = anker.transform.localPosition;  
		
			while (elapsed < duration) {
				
				elapsed += Time.deltaTime;                 
				
				float percentComplete = elapsed / duration;         
				// The damper stays 1 until 75% of the duration, then falls linearly: at 87.5% it
				// is 0.5, and at 100% it is 0.
				float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
				
				// map value to [-1, 1]
				float x = UnityEngine.Random.value * 2.0f - 1.0f;
				float y = UnityEngine.Random.value * 2.0f - 1.0f;
				x *= magnitude * damper;
				y *= magnitude * damper;
		  
				anker.transform.localPosition = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
		  
				yield return null;
			}		
			anker.transform.localPosition = originalCamPos;
			canShake = true;
		}
	}
}
