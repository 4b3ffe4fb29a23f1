/*
 * Keeps its object alive across scene loads and initializes the shared game status on Awake.
 */
using UnityEngine;


public class OrcGameManager : SingletonUnity<OrcGameManager> {

	void Awake () {
		Init();
	}

	public void Init(){
		DontDestroyOnLoad(gameObject);
		
		Singleton<OrcGameStatus>.Instance.Init();
	}
}
