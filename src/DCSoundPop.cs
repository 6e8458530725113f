using UnityEngine;

//사운드 팝업(씬에서 AudioSource를 만들어서 사운드를 재생하고 끝남)
public class DCSoundPop : MonoBehaviour {
    public string soundName;

	/// <summary>
	/// Plays each time the object is enabled, not only on first creation.
	/// </summary>
	void OnEnable() {
        DCUtility.soundPopAtOrigin(soundName, false);
	}
}
