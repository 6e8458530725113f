using UnityEngine;

//배경음악
public class MusicManager : MonoBehaviour {
    public static MusicManager Instance;
    public AudioSource music;

    void Awake(){
        Instance=this;
        if(music==null)music=gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Sets the music volume, at once for fadeTime 0, else over fadeTime seconds. Nothing to set
    /// while no music player is in the scene.
    /// </summary>
    public static void setVolume(float volume, float fadeTime){
        if(Instance==null)return;
        AudioSource music=Instance.music;
        float from=music.volume;
        int count=fadeTime>0?Mathf.FloorToInt(fadeTime*SettingData.Instance.fps):0;
        DCAnimation.Stop(Instance.gameObject);
        DCAnimation.AddCountAnim(Instance.gameObject,0,100,count,fadeTime,n=>music.volume=Mathf.Lerp(from,volume,n/100f),()=>music.volume=volume,true);
    }
}
