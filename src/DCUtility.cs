using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class DCUtility {
    //BinaryFormatter로 깊은 복사
    public static T DeepCopy<T>(T obj){
        using(MemoryStream stream=new MemoryStream()){
            BinaryFormatter formatter=new BinaryFormatter();
            formatter.Serialize(stream,obj);
            stream.Position=0;
            return (T)formatter.Deserialize(stream);
        }
    }

    /// <summary>
    /// Makes a sound object at the origin that plays the named sound and is killed when it ends.
    /// ignoreTimeScale times the end in real time, as in DCSimpleDestroy.
    /// </summary>
    public static void soundPopAtOrigin(string soundName, bool ignoreTimeScale){
        AudioClip clip=AudioProvider.Instance.GetAudioClip(soundName);
        if(clip==null)return;
        GameObject obj=new GameObject("soundPop");
        obj.SetActive(false);
        AudioSource audio=obj.AddComponent<AudioSource>();
        DCSimpleDestroy destroy=obj.AddComponent<DCSimpleDestroy>();
        destroy.destroyTime=clip.length;
        destroy.ignoreTimeScale=ignoreTimeScale;
        obj.SetActive(true);
        AudioProvider.Instance.PlayAudioSource(audio,soundName);
    }
}
