/*
 * A DCAudioControl for pooled objects: when its sound ends, the object is despawned into the
 * "audio" pool instead of being destroyed.
 */
using UnityEngine;
using System.Collections;

//소리 제어(PoolManager용)
public class DCAudioControlPoolSpawner : DCAudioControl {
	//PoolSpawner용
	public override IEnumerator waitForSoundEnd(){
		yield return new WaitForSeconds(aSrc.clip.length);
		PoolManagerUtility.Despawn("audio",transform,false);
	}
	protected override void endObject(){
		PoolManagerUtility.Despawn("audio",transform,false);
	}
}
