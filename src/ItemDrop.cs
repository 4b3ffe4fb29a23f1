using UnityEngine;

/// <summary>
/// Component with empty Start and Update; as shown it has no behaviour.
/// </summary>
public class ItemDrop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
