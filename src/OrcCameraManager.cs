/*
 * Turns main-camera following on or off for one object: each method changes the
 * MouseFollow_ForRPG_CSharp component on Camera.main only when that component exists and its
 * target is the given object.
 */
using UnityEngine;

public class OrcCameraManager : Singleton<OrcCameraManager> {
	//禁止主相机跟随
	public void disableCameraFollow(GameObject myGo) {
		MouseFollow_ForRPG_CSharp mouseFollow = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
		if (mouseFollow != null) {
			if (mouseFollow.target == myGo) {
				mouseFollow.enabled = false;
			}
		}
	}
	//允许主相机跟随
	public void enableCameraFollow(GameObject myGo) {
		MouseFollow_ForRPG_CSharp mouseFollow = Camera.main.gameObject.GetComponent<MouseFollow_ForRPG_CSharp>();
		if (mouseFollow != null) {
			if (mouseFollow.target == myGo) {
				mouseFollow.enabled = true;
			}
		}
	}
}
