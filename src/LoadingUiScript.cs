/*
 * Loads the "main" scene asynchronously and, each frame, copies its progress onto a progress bar
 * and a whole-percent label found by path in the UI hierarchy.
 */
using UnityEngine;
using System.Collections;

public class LoadingUiScript : MonoBehaviour {

	private UIProgressBar progressBar;
	private UILabel progressNumber;
	private AsyncOperation async;
	private string nextSceneName = "main";
	
	//进度条进度
	private int progress = 1;
	
	void Start () {
		// The coroutine runs up to its first yield at once, so async is set before the first
		// Update reads it.
		StartCoroutine(loadScene());
		
		GameObject go_Progress_ProgressBar = GameObject.Find("UI Root/LoadingBarPanel/LoadingBarControl");
		
		
		progressBar = go_Progress_ProgressBar.GetComponent<UIProgressBar>();
		progressBar.value = 0;

		go_Progress_ProgressBar = GameObject.Find("UI Root/LoadingBarPanel/LoadingNumber");
		progressNumber = go_Progress_ProgressBar.GetComponent<UILabel>();
		progressNumber.text = "0";




	}
	
	IEnumerator loadScene(){
		async = Application.LoadLevelAsync(nextSceneName); 
		yield return async; 
	}  
	
	void Update () {
		progressBar.value = async.progress;
		// The cast truncates, so a progress of 0.456 shows "45".
		float percentNum = (int)(async.progress * 100);
		progressNumber.text = percentNum.ToString();
	}
	
}
