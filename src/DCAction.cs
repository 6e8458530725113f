using UnityEngine.Events;

//인스펙터에서 연결하는 액션
[System.Serializable]
public class DCAction : UnityEvent {
    public void doAction(){
        Invoke();
    }
}
