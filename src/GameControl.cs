using UnityEngine;
using HutongGames.PlayMaker;

//메인씬 제어(FSM)
public class GameControl : MonoBehaviour {
    public static GameControl Instance;
    public PlayMakerFSM fsm;

    void Awake(){
        Instance=this;
        if(fsm==null)fsm=gameObject.GetComponent<PlayMakerFSM>();
    }
}
