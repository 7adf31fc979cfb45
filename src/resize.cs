/*
 * A behaviour whose Awake is empty, so it does nothing at runtime.
 */
using UnityEngine;

public class resize : MonoBehaviour {

    void Awake () {
	}
	
}
