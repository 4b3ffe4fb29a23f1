/*
 * On Start, begins loading the scene named by nextSceneName asynchronously, and the coroutine
 * waits until that load completes.
 */
using UnityEngine;
using System.Collections;

public class AsyncLoadScene : MonoBehaviour{
	public UISprite loadingBar;
	
	string nextSceneName = "dynamicLoad";//自动加载下一个场景
	AsyncOperation async = null;                             //使用异步方式，加载下一个场景
	int progress = 1;
	void Start() {
		StartCoroutine(loadScene());
	}
	IEnumerator loadScene() {
		async = Application.LoadLevelAsync(nextSceneName);
		yield return async;
	}

	void Update(){
	}
}
