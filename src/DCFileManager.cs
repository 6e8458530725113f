using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

//파일 읽기/쓰기(persistentDataPath 아래 key 이름의 파일, DCFileData를 BinaryFormatter로 저장)
public static class DCFileManager {
    static Dictionary<string, DCFileData> cache=new Dictionary<string, DCFileData>();

    static string filePath(string key){
        return Path.Combine(Application.persistentDataPath,key);
    }

    /// <summary>
    /// Returns the body of the saved file, or null when there is no file.
    /// </summary>
    public static object readFileBody(string key){
        string path=filePath(key);
        if(!File.Exists(path))return null;
        DCFileData data;
        using(FileStream stream=File.OpenRead(path)){
            data=(DCFileData)new BinaryFormatter().Deserialize(stream);
        }
        data.readTime=System.DateTime.Now;
        return data.fileBody;
    }
    public static void InsertFileDataToCache(string key, DCFileData data){
        cache[key]=data;
    }
    public static void writeCacheFile(string key){
        DCFileData data=cache[key];
        data.writeTime=System.DateTime.Now;
        using(FileStream stream=File.Create(filePath(key))){
            new BinaryFormatter().Serialize(stream,data);
        }
    }
}
