using UnityEngine;

public class MonsterWeapon : MonoBehaviour {
	public Transform handWeaponPosition;
	public Transform oneWeapon;

	// Use this for initialization
	void Start () {
		// The weapon is spawned at the hand's pose and parented to it, so it follows the hand.
		Transform t = Instantiate(oneWeapon,handWeaponPosition.position,handWeaponPosition.rotation) as Transform;
		t.parent = handWeaponPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
