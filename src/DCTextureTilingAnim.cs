/*
 * Scrolls the main texture of render's material by speed, in UV units per second, keeping the
 * offset wrapped.
 */
using UnityEngine;

//텍스쳐 UV offset으로 텍스쳐 관리
public class DCTextureTilingAnim : MonoBehaviour {

	// Power of 2 texture
	public Renderer render;
	public Vector2 speed;
	
	private Vector2 currentOffset;
	
	void OnEnable(){
		currentOffset=Vector2.zero;
	}
    void Update () {
		currentOffset+=speed*Time.smoothDeltaTime;
		// The % 1 keeps each axis inside -1..1 so the offset never grows large; the remainder
		// keeps its sign, so negative speeds still work.
		currentOffset=new Vector2(currentOffset.x%1,currentOffset.y%1);
		render.material.SetTextureOffset("_MainTex",currentOffset);
	}
}
