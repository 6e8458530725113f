/*
 * A serializable audio entry that pairs a clip with a name and a DCObjectType key; the constructor
 * starts pitch and volume at 1.
 */
using UnityEngine;

[System.Serializable]
public class DCAudioData{
	public string name;
	public DCObjectType oType;
	public AudioClip clip;
	[Range(0.0f, 2f)]
	public float pitch;
	[Range(0.0f, 1f)]
	public float volume;
	[Range(0.0f, 500f)]
	public float range;
	[Range(0.0f, 500f)]
	public float spread;
	public DCAudioData(){
		pitch=1;
		volume=1;
		range=10;
		spread=10;
	}
}
