/*
 * Scrolls the renderer's main texture offset every frame at uvSpeed units per second.
 */
using UnityEngine;

public class UVFlow : MonoBehaviour {
	//uv流动速度
	public Vector2 uvSpeed = new Vector2(0.1f,-0.1f);
	
	void Update () {
		//用材质的mainTextureOffset的Get和Set方法改变UV坐标以产生移动
		//使用Time.deltaTime保证每秒移动uvSpeed(具有60FPS机器的移动一帧移动速度的1/60)
		renderer.material.mainTextureOffset += Time.deltaTime * uvSpeed;
	}
}
