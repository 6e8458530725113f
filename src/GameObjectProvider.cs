using UnityEngine;

//씬의 오브젝트 찾기/없애기
public class GameObjectProvider : MonoBehaviour {
    public static GameObjectProvider Instance;

    void Awake(){
        Instance=this;
    }
    public GameObject GetObject(string name){
        return GameObject.Find(name);
    }
    public void KillObject(GameObject obj){
        Destroy(obj);
    }
}
