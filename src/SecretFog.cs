/*
 * Shows one of two fog objects depending on the flag, or hides both on close.
 */
using UnityEngine;

public class SecretFog : MonoBehaviour {
	public GameObject objFog;
	public GameObject objFogMove;
	public void OnOpen(bool isOpen){
		objFog.SetActive (isOpen);
		objFogMove.SetActive (!isOpen);
	}

	public void OnClose(){
		objFog.SetActive (false);
		objFogMove.SetActive (false);
	}
}
