/*
 * Blends a UI Text color from startColor to endColor along animCurve over the seconds since
 * enabling. It uses scaled game time, or real time with ignoreTimeScale, so it keeps running while
 * Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

//텍스트관리(색상)
public class DCTextColorAnim : MonoBehaviour {
    public Text text;
    public AnimationCurve animCurve;
    public Color startColor;
    public Color endColor;
    private float startTime;

    public bool ignoreTimeScale;
    void OnEnable(){
        startTime=ignoreTimeScale?Time.realtimeSinceStartup:Time.time;
        if(text==null) text=gameObject.GetComponent<Text>();
    }
    void Update () {
        text.color = Color.Lerp(startColor,endColor,animCurve.Evaluate((ignoreTimeScale?Time.realtimeSinceStartup:Time.time)-startTime));
    }
    /// <summary>
    /// Restarts the blend from the start of the curve and applies it at once.
    /// </summary>
    public void OnRefresh(){
        startTime=ignoreTimeScale?Time.realtimeSinceStartup:Time.time;
        text.color = Color.Lerp(startColor,endColor,animCurve.Evaluate((ignoreTimeScale?Time.realtimeSinceStartup:Time.time)-startTime));
    }
}
