/*
 * Holds one file's body as an untyped object, together with its name, version, read and write
 * times, and the rule for merging a newer copy. versionControl takes a newer DCFileData and, by
 * that copy's versionControlType, replaces the body, adds missing entries, or adds missing entries
 * and drops removed ones, then takes the newer version. Merging only acts on Hashtable and
 * Dictionary<string, Hashtable> bodies, and at every level entries already present keep their old
 * values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 파일을 관리하기 위한 데이터
/// 버전관리, 읽기/쓰기 일자관리
/// </summary>
[System.Serializable]
public class DCFileData {
    public System.Version version;
    public string fileName;
    public DCFileVersionControlType versionControlType;
    public System.DateTime readTime; //읽은 시간
    public System.DateTime writeTime; //쓴 시간
    public object fileBody;//데이타는 오브젝트화

    public DCFileData(){
    }
    public DCFileData(System.Version ver, string name){
        version=ver;
        fileName=name;
        versionControlType=DCFileVersionControlType.noControl;
    }
    public DCFileData(string name){
        version=new System.Version(0,0,0);
        fileName=name;
        versionControlType=DCFileVersionControlType.noControl;
    }
    public DCFileData(System.Version ver, string name,DCFileVersionControlType cType){
        version=ver;
        fileName=name;
        versionControlType=cType;
    }
    public DCFileData(string name,DCFileVersionControlType cType){
        version=new System.Version(0,0,0);
        fileName=name;
        versionControlType=cType;
    }
    public DCFileData(string name,object body){
        version=new System.Version(0,0,0);
        fileName=name;
        versionControlType=DCFileVersionControlType.noControl;
        fileBody=body;
    }
    public DCFileData(System.Version ver, string name,DCFileVersionControlType cType, object body){
        version=ver;
        fileName=name;
        versionControlType=cType;
        fileBody=body;
    }
    public DCFileData(string name,DCFileVersionControlType cType, object body){
        version=new System.Version(0,0,0);
        fileName=name;
        versionControlType=cType;
        fileBody=body;
    }

    public object FileBody{
        set{fileBody=value;}
        get{return fileBody;}
    }

    /// <summary>
    /// Nothing changes, version included, when either copy or either body is null, when the two
    /// bodies have different runtime types, or when the newer copy asks for DCDefault or noControl.
    /// </summary>
    public virtual void versionControl(DCFileData newVersion){
        if(newVersion==null)return;
        if(fileBody==null||newVersion.FileBody==null)return;
        if(fileBody.GetType()!=newVersion.FileBody.GetType())return;

        switch(newVersion.versionControlType){
            case DCFileVersionControlType.DCDefault:
            case DCFileVersionControlType.noControl:
                return;
            case DCFileVersionControlType.overwrite:
                versionControlOverwrite(newVersion.fileBody);
                break;
            case DCFileVersionControlType.append:
                versionControlAppend(newVersion.fileBody);
                break;
            case DCFileVersionControlType.update:
                versionControlUpdate(newVersion.fileBody);
                break;
        }
        // This line is reached for overwrite and append as well, so an append on an unsupported
        // body type still advances the version.
        version=newVersion.version;
    }
    /// <summary>
    /// Takes the newer body by reference, so later changes to it are seen through both DCFileData
    /// objects.
    /// </summary>
    void versionControlOverwrite(object newBody){
        fileBody=newBody;
    }
    void versionControlAppend(object newBody){
        // The type checks are exact, so a subclass of Hashtable or any other dictionary type is
        // left unchanged.
        if(fileBody.GetType()==typeof(Hashtable)){ //hashtable과 hashtable만 처리해줌
            hashtableVersionAppend(fileBody as Hashtable,newBody as Hashtable);
        }
        if(fileBody.GetType()==typeof(Dictionary<string, Hashtable>)){
            dicHashtableVersionAppend(fileBody as Dictionary<string, Hashtable>,newBody as Dictionary<string, Hashtable>);
        }
    }
    /// <summary>
    /// Only Hashtable and Dictionary&lt;string, Hashtable&gt; bodies are updated; other types gain
    /// the new version number with no change to the data.
    /// </summary>
    void versionControlUpdate(object newBody){
        if(fileBody.GetType()==typeof(Hashtable)){ //hashtable과 hashtable만 처리해줌
            hashtableVersionUpdate(fileBody as Hashtable,newBody as Hashtable);
        }
        if(fileBody.GetType()==typeof(Dictionary<string, Hashtable>)){
            dicHashtableVersionUpdata(fileBody as Dictionary<string, Hashtable>,newBody as Dictionary<string, Hashtable>);
        }
    }

	private void hashtableVersionAppend(Hashtable oldData,Hashtable newData){
        if(oldData==null||newData==null)return;
        foreach (string key in newData.Keys) {
            if(!oldData.ContainsKey(key)){
                oldData[key]=newData[key];
            }
        }
    }
    /// <summary>
    /// Also called once per outer entry by dicHashtableVersionUpdata. Keys are gathered and removed
    /// after the loop, because a Hashtable cannot change while its keys are enumerated. A
    /// non-string key throws when it is cast in the foreach.
    /// </summary>
    public void hashtableVersionUpdate(Hashtable oldData,Hashtable newData){
        List<string> removeList=new List<string>();
        if(oldData==null||newData==null)return;
        foreach (string key in newData.Keys) {
            if(!oldData.ContainsKey(key)){
                oldData[key]=newData[key];
            }
        }
        foreach (string key in oldData.Keys) {
            if(!newData.ContainsKey(key)){
                removeList.Add(key);
            }
        }
        foreach (string key in removeList) {
            oldData.Remove(key);
        }
        removeList.Clear();
    }
    /// <summary>
    /// Entries found in both dictionaries are merged key by key. An outer key found only in newData
    /// takes newData's Hashtable object itself, so both dictionaries share that table.
    /// </summary>
    private void dicHashtableVersionAppend(Dictionary<string, Hashtable> oldData, Dictionary<string, Hashtable> newData){
        foreach (string key in newData.Keys) {
            if(oldData.ContainsKey(key)){
                hashtableVersionAppend(oldData[key], newData[key]);
            }else{
                oldData[key]=newData[key];
            }
        }
    }
    /// <summary>
    /// Appends first, then walks the old keys. Outer keys missing from newData are removed after
    /// the loop, and the inner tables of kept keys drop their own missing keys. E.g. old {x:{a,b},
    /// y:{c}} with new {x:{b,d}} ends as {x:{b,d}}, and b keeps its old value.
    /// </summary>
    private void dicHashtableVersionUpdata(Dictionary<string, Hashtable> oldData, Dictionary<string, Hashtable> newData){
        dicHashtableVersionAppend(oldData, newData);
        List<string> remove=new List<string>();
        foreach (string key in oldData.Keys) {
            if(!newData.ContainsKey(key)){
                remove.Add(key);
            }else{
                hashtableVersionUpdate(oldData[key],newData[key]);
            }
        }
        foreach (string key in remove) {
            oldData.Remove(key);
        }
    }

}
