/*
 * Sets up and tears down the 3D guide view. CreateCamera clones a guide camera at the main
 * camera's pose, copies its ScreenCheck FOV and moves the guided object onto the 3dUIGuide layer.
 * It then opens the 3D mask and applies saturation. OnGuideOver undoes each step using the objects
 * CreateCamera stored, so it must come after it.
 */
using UnityEngine;

public class GuideCamera:SingletonUnity<GuideCamera>{
	
	GameObject objGuide;
	bool isGuide;
	GameObject objCamera;
	Camera guideCamera;
	public void CreateCamera(GameObject _objguide){
		objGuide = _objguide;

		Camera cam =Camera.main;
		objCamera =GameObject.Instantiate(Singleton<OtherLoader>.Instance.Load("CameraGuide")) as GameObject;
		guideCamera = objCamera.GetComponent<Camera>();
		objCamera.transform.position = cam.transform.position;
		objCamera.transform.eulerAngles = cam.transform.eulerAngles;
		ScreenCheck screenCheck = cam.GetComponent<ScreenCheck>();
		if(screenCheck!=null){
			ScreenCheck cameraGuide=objCamera.AddComponent<ScreenCheck>();
			cameraGuide.FOV = screenCheck.FOV;
		}
		ChangeLayer.Set(objGuide,"3dUIGuide");
		UIManager.mInstance.AddOpen(HudType.GuideMask3D,PanelCloseType.None);
		Singleton<CameraRender>.Instance.SetSaturation();
		isGuide = true;
	}
	public void Update(){
	}
	public void OnGuideOver(){
		isGuide = false;
		ChangeLayer.Set(objGuide,"3dUI");
		UIManager.mInstance.Close(HudType.GuideMask3D,PanelCloseType.None);
		GameObject.Destroy(objCamera);
		Singleton<CameraRender>.Instance.CloseRender();
	}
	
}
