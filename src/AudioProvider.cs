/*
 * Keeps one table of DCAudioData entries for the scene and looks them up by name or by
 * DCObjectType, returning the first match in array order or null. Callers either take the matching
 * clip or pass in an AudioSource, which gets that entry's clip, pitch and volume and starts
 * playing.
 */
using UnityEngine;


public class AudioProvider : MonoBehaviour {
    public static AudioProvider Instance;
    public DCAudioData[] audioData;

    void Awake () {
        // Only the first copy becomes Instance, and only when an object tagged StartScene exists.
        // Any later copy, or one created without such an object, destroys its own GameObject.
        if(Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
        {
            Object.Destroy(gameObject);
        }else{
            Instance=this;
        }
	}
	
    public DCAudioData GetAudioData(string name){
        for(int i=0; i<audioData.Length; i++){
            if(audioData[i].name==name){
                return audioData[i];
            }
        }
        return null;
    }
    public DCAudioData GetAudioData(DCObjectType oType){
        for(int i=0; i<audioData.Length; i++){
            if(audioData[i].oType==oType){
                return audioData[i];
            }
        }
        return null;
    }
    public AudioClip GetAudioClip(string name){
        DCAudioData audio=GetAudioData(name);
        if(audio!=null)return audio.clip;
        else return null;
    }
    public AudioClip GetAudioClip(DCObjectType oType){
        DCAudioData audio=GetAudioData(oType);
        if(audio!=null)return audio.clip;
        else return null;
    }
    /// <summary>
    /// Returns false and leaves the source untouched when no entry matches. Only clip, pitch and
    /// volume are copied; range and spread are not.
    /// </summary>
    public bool PlayAudioSource(AudioSource audio,string name){
        DCAudioData audioData=GetAudioData(name);
        if(audioData==null)return false;
        audio.clip=audioData.clip;
        audio.pitch=audioData.pitch;
        audio.volume=audioData.volume;
        audio.Play();
        return true;
    }
    public bool PlayAudioSource(AudioSource audio,DCObjectType oType){
        DCAudioData audioData=GetAudioData(oType);
        if(audioData==null)return false;
        audio.clip=audioData.clip;
        audio.pitch=audioData.pitch;
        audio.volume=audioData.volume;
        audio.Play();
        return true;
    }
}
