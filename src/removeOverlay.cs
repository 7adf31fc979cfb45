/*
 * Destroys its own game object half a second after RemoveOverlay is called.
 */
using System.Collections;
using UnityEngine;

public class removeOverlay : MonoBehaviour
{
    public void RemoveOverlay(){
        StartCoroutine(CoRemove());
    }


    IEnumerator CoRemove(){
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
