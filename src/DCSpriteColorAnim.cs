/*
 * Blends the SpriteRenderer's color from startColor to endColor. Each frame the blend is read from
 * animCurve at the seconds since enabling, and Color.Lerp clamps it to 0..1.
 */
using UnityEngine;

//SpriteRenderer관리(색상)
public class DCSpriteColorAnim : MonoBehaviour {
    public SpriteRenderer img;
    public AnimationCurve animCurve;
    public Color startColor;
    public Color endColor;
    private float startTime;

    void OnEnable () {
        startTime=Time.time;
        if(img==null)  img=gameObject.GetComponent<SpriteRenderer>();
    }
    void Update () {
        img.color = Color.Lerp(startColor,endColor,animCurve.Evaluate(Time.time-startTime));
    }
    /// <summary>
    /// Restarts the curve and applies its first value at once.
    /// </summary>
    public void OnRefresh(){
        startTime=Time.time;
        img.color = Color.Lerp(startColor,endColor,animCurve.Evaluate(Time.time-startTime));
    }
}
