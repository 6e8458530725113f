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
        // Each axis is scaled by target over current world scale; an axis whose world scale is
        // zero, as under a parent scaled to zero, keeps its local scale.
        if(Vector3.Distance(worldScale, myTransform.lossyScale)> tolerence){
            myTransform.localScale = new Vector3(
                myTransform.localScale.x * (myTransform.lossyScale.x==0?1:worldScale.x/myTransform.lossyScale.x),
                myTransform.localScale.y * (myTransform.lossyScale.y==0?1:worldScale.y/myTransform.lossyScale.y),
                myTransform.localScale.z * (myTransform.lossyScale.z==0?1:worldScale.z/myTransform.lossyScale.z)
                );
        }
	}
}
