using UnityEngine;

//hierachy상의 위치로 인해 발생하는 크기 변화 해결
[AddComponentMenu("ValtaLix/anim/World scaleFix")]
public class DCWorldScaleFix : MonoBehaviour {
    Vector3 worldScale;
    Transform myTransform;
    [Range(0.0f, 0.002f)]
    public float tolerence=0.001f;//오차범위

    /// <summary>
    /// The world scale is captured once at Awake and held from then on.
    /// </summary>
    void Awake () {
        myTransform=transform;
        worldScale=myTransform.lossyScale;
    }

	void Update () {
        // Each axis is scaled by target over current world scale; a zero lossyScale component
        // would divide by zero.
        if(Vector3.Distance(worldScale, myTransform.lossyScale)> tolerence){
            myTransform.localScale = new Vector3(
                myTransform.localScale.x * (worldScale.x/myTransform.lossyScale.x),
                myTransform.localScale.y * (worldScale.y/myTransform.lossyScale.y),
                myTransform.localScale.z * (worldScale.z/myTransform.lossyScale.z)
                );
        }
	}
}
