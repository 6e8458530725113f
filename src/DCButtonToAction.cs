using UnityEngine;
using UnityEngine.UI;

//같은 오브젝트의 Button 클릭 시 ButtonAct 실행
public abstract class DCButtonToAction : MonoBehaviour {
    void Awake(){
        gameObject.GetComponent<Button>().onClick.AddListener(ButtonAct);
    }
    public abstract void ButtonAct();
}
