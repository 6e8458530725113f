/*
 * Wraps a Hashtable body and merges a newer Hashtable into it in one of three ways: replace it
 * with a deep copy, add only missing keys, or add missing keys and drop keys absent from the newer
 * table. In append and update, keys already present keep their current values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DCFileBodyHashtable{ //Hashtable형식의 파일을 버전별로 관리하기 위하여 데이터 처리
    public Hashtable fileBody;
    //hashTable
    public DCFileBodyHashtable(Hashtable body){
        fileBody=body;
    }

    public void versionOverwrite(Hashtable newData){
        // Clear empties the Hashtable that was passed to the constructor, so any other holder of
        // that reference sees it empty.
        fileBody.Clear();//Hashtable의 Clear는 모든 요소가 제거됩니다.
        fileBody=DCUtility.DeepCopy<Hashtable>(newData);//원본을 지우기때문에 깊은 복사를 해줌
    }
    public void versionAppend(Hashtable newData){
        if(fileBody==null||newData==null)return;
        foreach (string key in newData.Keys) {
            if(!fileBody.ContainsKey(key)){
                fileBody[key]=newData[key];
            }
        }
    }
    public void versionUpdate(Hashtable newData){
        List<string> remove=new List<string>();
        if(fileBody==null||newData==null)return;
        foreach (string key in newData.Keys) {
            if(!fileBody.ContainsKey(key)){
                fileBody[key]=newData[key];
            }
        }
        // Keys are collected first and removed afterwards, because removing from a Hashtable while
        // enumerating its keys throws. E.g. body {a,b} with new {b,c} ends as {b,c}, and b keeps
        // its old value.
        foreach (string key in fileBody.Keys) {
            if(!newData.ContainsKey(key)){
                remove.Add(key);
            }
        }
        foreach (string key in remove) {
            fileBody.Remove(key);
        }
        remove.Clear();
    }
}
