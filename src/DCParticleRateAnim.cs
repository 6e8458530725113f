/*
 * Drives the particle system's emission rate, start speed and start size from curves evaluated at
 * the seconds since the component was enabled. Each curve applies only once its dontUse flag is
 * cleared; all three flags start set, so nothing changes by default.
 */
using UnityEngine;

//파티클 토출량 조절
public class DCParticleRateAnim : MonoBehaviour {
    public ParticleSystem ptc;
    public AnimationCurve rateCrv;
    public AnimationCurve speedCrv;
    public AnimationCurve sizeCrv;
    public bool reset;
    public bool dontUseRate = true;
    public bool dontUseSpeed = true;
    public bool dontUseSize = true;
    private float startTime;

    void Awake() {
        if(ptc==null) ptc=gameObject.GetComponent<ParticleSystem>();
    }
    /// <summary>
    /// Enabling restarts the curves at time zero, and reset also clears particles already emitted.
    /// </summary>
    void OnEnable(){
        if(reset){ptc.Clear();}
        startTime=Time.time;
    }
    void Update () {
        if(dontUseRate==false){
            ptc.emissionRate=rateCrv.Evaluate(Time.time-startTime);
        }
        if(dontUseSpeed==false){
            ptc.startSpeed=speedCrv.Evaluate(Time.time-startTime);
        }
        if(dontUseSize==false){
            ptc.startSize=sizeCrv.Evaluate(Time.time-startTime);
        }
    }
}
