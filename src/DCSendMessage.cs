/*
 * Forwards a named message to target; with DontRequireReceiver, a target that has no such method
 * gives no error.
 */
using UnityEngine;

//메시지 날리기
public class DCSendMessage : MonoBehaviour {
	public GameObject target;

	public void SendMessageToTarget (string msg) {
		target.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
	}
}
