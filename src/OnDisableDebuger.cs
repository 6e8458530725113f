/*
 * Logs a fixed message whenever the object is disabled, giving a point to trace or break on.
 */
using UnityEngine;

//디버깅용
public class OnDisableDebuger : MonoBehaviour {

    void OnDisable () {
        Debug.Log("break!");
    }
}
