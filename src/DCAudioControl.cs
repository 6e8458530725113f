/*
 * Plays the GameObject's AudioSource when the object is started and stops it when quit, fading in
 * and out over fadeTime through DCAnimation. The AudioSource volume read at setup is kept as the
 * full level. stat tracks ready, fadein, play and fadeout, so a repeated Startup or Quit is
 * ignored. A non-looping clip returns to ready after one clip length, and with endWithSoundOver
 * the object is removed at that point.
 */
using UnityEngine;
using System.Collections;

//소리 제어
//endWithSoundOver true이고 리시버가 없으면 끝
public class DCAudioControl : DCObject {

    protected AudioSource aSrc;
    protected float volume;
	protected bool isStart=false;
	public float fadeTime;
	public bool endWithSoundOver;
	public enum Stat{ready, fadein, fadeout, play};
	public Stat stat;
	void Start(){
		if(!isStart){
			stat=Stat.ready;
	        isStart=true;
	        aSrc=gameObject.GetComponent<AudioSource>();
	        volume=aSrc.volume;
            aSrc.enabled=false;
	    }
	}
	/// <summary>
	/// Does the same one-time setup as Start, for callers that need aSrc before Start has run;
	/// isStart keeps either one from repeating it.
	/// </summary>
	public void init(){
		if(!isStart){
			stat=Stat.ready;
	        isStart=true;
	        aSrc=gameObject.GetComponent<AudioSource>();
	        volume=aSrc.volume;
            aSrc.enabled=false;
	    }
	}
	
    //open = true
    public override void Startup(){
        if(stat==Stat.play || stat==Stat.fadein)return;
        audioStart();
		if(fadeTime>0){
			stat=Stat.fadein;
			aSrc.volume=0;
			// The number of fade steps comes from fps, e.g. fadeTime 0.5 at 60 fps gives 30. Any
			// earlier animation on this object is stopped before the new one is added.
			int count=Mathf.FloorToInt(fadeTime*SettingData.Instance.fps);
			DCAnimation.Stop(gameObject);
			DCAnimation.AddCountAnim(gameObject,0,100,count,fadeTime,audioFade,audioFadeInEnd,true);
		}else{
			stat=Stat.play;
			aSrc.volume=volume;
		}
        if(!aSrc.loop)StartCoroutine(waitForSoundStop());
        if(endWithSoundOver)StartCoroutine(waitForSoundEnd());
        base.Startup();
    }
    //open = false
    public override void Quit(){
        if(stat==Stat.ready || stat==Stat.fadeout)return;
		if(fadeTime>0){
			stat=Stat.fadeout;
			int count=Mathf.FloorToInt(fadeTime*SettingData.Instance.fps);
			DCAnimation.Stop(gameObject);
			DCAnimation.AddCountAnim(gameObject,100,0,count,fadeTime,audioFade,audioEnd,true);
		}else{
			stat=Stat.ready;
		    audioEnd();
		}
        base.Quit();
    }

	/// <summary>
	/// Maps the 0 to 100 count to a share of the stored volume, e.g. n 40 with volume 0.5 gives
	/// 0.2.
	/// </summary>
	public void audioFade(long n){
		aSrc.volume=volume*(n/100f);
	}
    public void audioStart(){
        aSrc.enabled=true;
        aSrc.Play();
    }
	public void audioFadeInEnd(){
		stat=Stat.play;
		aSrc.volume=volume;
	}
    public void audioEnd(){
        aSrc.volume=0;
        aSrc.Stop();
        aSrc.enabled=false;
		stat=Stat.ready;
		// With endWithSoundOver the object is destroyed, or despawned when pooled, once it stops.
		if(endWithSoundOver){
			endObject();
		}
    }
    protected virtual void endObject(){
        Destroy(gameObject);
    }
    IEnumerator waitForSoundStop(){
        yield return new WaitForSeconds(aSrc.clip.length);
        stat=Stat.ready;
    }
    public virtual IEnumerator waitForSoundEnd(){
        yield return new WaitForSeconds(aSrc.clip.length);
        Destroy(gameObject);
    }
}
