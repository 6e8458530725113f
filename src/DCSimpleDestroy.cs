/*
 * After destroyTime seconds from enabling, either deactivates the object or passes it to
 * GameObjectProvider.KillObject. Time is measured in real time when ignoreTimeScale is set.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/simple Destroy")]
//일정 시간이 지나면 없앰
public class DCSimpleDestroy : MonoBehaviour {

    public float destroyTime;
    public bool disableObject;
    public bool ignoreTimeScale;
    private float startTime;
    private bool isCompleted;

    public void Quit(){
        if(disableObject)gameObject.SetActive(false);
        else GameObjectProvider.Instance.KillObject(gameObject);
    }
    void OnEnable(){
        isCompleted=false;
        startTime=ignoreTimeScale?Time.realtimeSinceStartup:Time.time;
    }
    void Update () {
        // isCompleted makes Quit run only once per enable; OnEnable clears it, so a reused object
        // counts down again.
        if(isCompleted)return;
        if((ignoreTimeScale?Time.realtimeSinceStartup:Time.time)-startTime>destroyTime){
            isCompleted=true;
            Quit();
        }
    }
}
