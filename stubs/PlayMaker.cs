// Stand-in for the PlayMaker FSM plug-in (not PlayMaker): its graph is made in the editor and not
// rebuilt, so it logs each event it takes.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class PlayMakerFSM : MonoBehaviour
    {
        public void SendEvent(string eventName) => Debug.Log("PlayMakerFSM SendEvent " + eventName);
    }
}
