/*
 * Picks a frame of spriteSeq each frame, reading animCurve's output as a 0..1 position in the
 * sequence.
 */
using UnityEngine;

//SpriteRenderer애니메이션(시트)
public class DCSpriteSeqAnim : MonoBehaviour {

    public Sprite[] spriteSeq;
    public AnimationCurve animCurve;
    public SpriteRenderer sprite;
    private float startTime;

    void OnEnable(){
        startTime=Time.time;
    }

    void Update () {
        float frameLevel=animCurve.Evaluate(Time.time-startTime);
        // E.g. 8 sprites at level 0.5 give index 4; level 1 gives 8, which is clamped to the last
        // index, 7.
        sprite.sprite=spriteSeq[Mathf.Clamp(Mathf.FloorToInt(frameLevel*spriteSeq.Length),0,spriteSeq.Length-1)];
    }
}
