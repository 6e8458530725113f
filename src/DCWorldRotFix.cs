/*
 * Holds the world rotation at rot, both on enable and every frame, whatever the parents do.
 */
using UnityEngine;

//회전값 시작 시 고정
public class DCWorldRotFix : MonoBehaviour {
    public Vector3 rot;

    void OnEnable () {
        transform.eulerAngles=rot;
    }

	void Update () {
        transform.eulerAngles=rot;
	}
}
