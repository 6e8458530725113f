/*
 * Sets targetObj and every object in targetList active or inactive, following enableTarget, when
 * this component is enabled, disabled, or both, depending on the two exec flags.
 */
using UnityEngine;

//스스로 타겟을 SetActive로 껏다켰다 해줌
public class DCSimpleEnable : MonoBehaviour {
    public GameObject targetObj;
    public GameObject[] targetList;
    public bool onDiableExec;//OnDisable()시 실행
    public bool onEnableExec=true;
    public bool enableTarget=true;
    void OnEnable () {
        if(onEnableExec){
            if(targetObj!=null)targetObj.SetActive(enableTarget);
            foreach(GameObject obj in targetList){
                obj.SetActive(enableTarget);          
            }
        }
    }
    void OnDisable () {
        if(onDiableExec){
            // The same enableTarget value is applied here as on enable, not its inverse.
            if(targetObj!=null)targetObj.SetActive(enableTarget);
            foreach(GameObject obj in targetList){
                obj.SetActive(enableTarget);          
            }
        }
    }
}
