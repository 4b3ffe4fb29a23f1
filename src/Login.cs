using UnityEngine;

/// <summary>
/// Empty Start; this component currently does nothing when the scene loads.
/// </summary>
public class Login : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
}
