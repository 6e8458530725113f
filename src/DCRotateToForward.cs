using UnityEngine;

//이동방향으로 바라보게 할때 - 이동 방향의 반대 쪽으로 obj를 회전시켜서 이동방향으로 바라보게 함 
public class DCRotateToForward : MonoBehaviour {
    /// <summary>
    /// rotAnchor is turned, not this transform, so the anchor can be a child that faces the
    /// movement direction.
    /// </summary>
    public Transform rotAnchor;
    public Vector3 upward;
    private Transform myTransform;
    private Vector3[] oldPos;
    private int readPoint;
    public int frameCount=5;

    public void Awake(){
        myTransform=transform;
        oldPos=new Vector3[frameCount];
        for(int i=0;i<frameCount;i++){oldPos[i]=transform.position;}
    }
    /// <summary>
    /// Refilling the history with the current position makes the first frames look straight ahead
    /// instead of toward a stale position.
    /// </summary>
    void OnEnable(){
        readPoint=0;
        //아래의 코드를 넣어주지 않으면 OnEnable시 잘못된 쪽으로 돌 수 있음
        for(int i=0;i<frameCount;i++){oldPos[i]=transform.position;}
    }
    /// <summary>
    /// Negative counts clamp to slot 0, so the first frames after enable read the oldest filled
    /// slot.
    /// </summary>
    private Vector3 GetOldPos(int count){
        if(count<0)count=0;
        return oldPos[count%frameCount];
    }
    private void SetOldPos(int count, Vector3 pos){
        if(count<0)count=0;
        oldPos[count%frameCount]=pos;
    }
    void Update () {
        if(myTransform==null)return;
        // Looks at position*2 minus the position frameCount-1 frames ago, a point ahead along the
        // travel direction. With frameCount 5 and readPoint 7 it reads slot 3.
        rotAnchor.LookAt(myTransform.position * 2 - GetOldPos(readPoint-frameCount+1),upward);
        SetOldPos(readPoint,myTransform.position);
        readPoint++;
    }
}
