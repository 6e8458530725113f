using UnityEngine;

//DC 오브젝트 기본형(열기/닫기)
public class DCObject : MonoBehaviour {
    public bool open;

    public virtual void Startup(){
        open=true;
    }
    public virtual void Quit(){
        open=false;
    }
}
