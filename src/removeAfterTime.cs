using UnityEngine;
using System.Collections;

public class removeAfterTime : MonoBehaviour {
    //Remove the object containing this script after specific time if it's not being destroyed somewhere else
    public float timeToRemove;
    /// <summary>
    /// The timer starts on Awake, so timeToRemove must be set before the object is created; later
    /// changes have no effect.
    /// </summary>
    void Awake() {
        StartCoroutine(CoRemove());
    }

    private IEnumerator CoRemove(){
        yield return new WaitForSeconds(timeToRemove);
        Destroy(gameObject);
    }
}
