using UnityEngine;

public class StatusSetting : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Enters the GameStatus singleton once, when the scene object starts.
        Singleton<GameStatus>.Instance.OnEnter();
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
