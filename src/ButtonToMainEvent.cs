using UnityEngine;
using HutongGames.PlayMaker;

// UI 버튼에서 GameControl의 FSM으로 이벤트를 보내는 ScriptObject.

public class ButtonToMainEvent : DCButtonToAction {

	public string	eventName;

    public override void ButtonAct()
    {
		PlayMakerFSM fsm = GameControl.Instance.fsm;

		// eventName is set in the inspector and must match an event on GameControl's FSM.
		fsm.SendEvent( eventName );
    }
}
