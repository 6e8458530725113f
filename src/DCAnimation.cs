using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//오브젝트의 프레임 위에서 도는 애니메이션
public static class DCAnimation {
    // Stop raises the object's run number; animations started under an older number end.
    static Dictionary<GameObject, int> runs=new Dictionary<GameObject, int>();

    static int runOf(GameObject obj){
        int run;
        runs.TryGetValue(obj,out run);
        return run;
    }
    public static void Stop(GameObject obj){
        runs[obj]=runOf(obj)+1;
    }

    /// <summary>
    /// Steps from -> to in count steps spread over time seconds, calling onCount each step and onEnd
    /// after the last; with count 0 onEnd runs at once.
    /// </summary>
    public static void AddCountAnim(GameObject obj, long from, long to, int count, float time, System.Action<long> onCount, System.Action onEnd, bool ignoreTimeScale){
        if(count<=0){
            onEnd();
            return;
        }
        obj.GetComponent<MonoBehaviour>().StartCoroutine(countAnim(obj,runOf(obj),from,to,count,time,onCount,onEnd,ignoreTimeScale));
    }
    static IEnumerator countAnim(GameObject obj, int run, long from, long to, int count, float time, System.Action<long> onCount, System.Action onEnd, bool ignoreTimeScale){
        float start=ignoreTimeScale?Time.realtimeSinceStartup:Time.time;
        int step=0;
        while(step<count){
            yield return null;
            if(runOf(obj)!=run)yield break;
            float passed=(ignoreTimeScale?Time.realtimeSinceStartup:Time.time)-start;
            // Every step that is due by now runs, so slow frames do not stretch the animation.
            while(step<count && passed>=time*(step+1)/count){
                step++;
                onCount(from+(to-from)*step/count);
            }
        }
        onEnd();
    }
}
