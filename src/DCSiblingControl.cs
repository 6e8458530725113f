using UnityEngine;
using System.Collections;

//구조상 sibling 순서 조절이 필요할 때
//EQUIP에 슬롯을 string으로 주는데, 슬롯 앵커 쪽에 이펙트가 있는 경우 슬롯보다 이펙트를 먼저 그려야 하는 문제 해결
public class DCSiblingControl : MonoBehaviour {

    public int siblingIndex;
    public bool fromLast;
    public bool everyFrame;
    public bool immediatly;

    /// <summary>
    /// immediatly wins over everyFrame; with neither set, the index is applied once at end of
    /// frame.
    /// </summary>
    void OnEnable(){
        if(immediatly){
            if(fromLast){
                // fromLast counts from childCount, so siblingIndex 1 with 4 children gives index
                // 3, the last slot.
                transform.SetSiblingIndex(transform.parent.childCount-siblingIndex);
            }else{
                transform.SetSiblingIndex(siblingIndex);
            }
        }else if(!everyFrame){
            StartCoroutine(SetSiblingIndex());
        }
    }
    IEnumerator SetSiblingIndex(){
        // Waiting until end of frame lets siblings added this frame exist before the index is set.
        yield return new WaitForEndOfFrame();
        if(fromLast){
            transform.SetSiblingIndex(transform.parent.childCount-siblingIndex);
        }else{
            transform.SetSiblingIndex(siblingIndex);
        }
    }
    void Update () {
        if(everyFrame){
            if(fromLast){
                transform.SetSiblingIndex(transform.parent.childCount-siblingIndex);
            }else{
                transform.SetSiblingIndex(siblingIndex);
            }
        }
    }
}
