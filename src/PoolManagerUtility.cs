using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//풀로 돌려보내기(비활성화 후 재사용을 위해 보관)
public static class PoolManagerUtility {
    public static Dictionary<string, List<Transform>> pools=new Dictionary<string, List<Transform>>();

    /// <summary>
    /// immediatly, as in DCSiblingControl: false waits for the end of the frame.
    /// </summary>
    public static void Despawn(string pool, Transform obj, bool immediatly){
        if(!immediatly){
            obj.gameObject.GetComponent<MonoBehaviour>().StartCoroutine(despawnAtEndOfFrame(pool,obj));
            return;
        }
        obj.gameObject.SetActive(false);
        if(!pools.ContainsKey(pool))pools[pool]=new List<Transform>();
        pools[pool].Add(obj);
    }
    static IEnumerator despawnAtEndOfFrame(string pool, Transform obj){
        yield return new WaitForEndOfFrame();
        Despawn(pool,obj,true);
    }
}
