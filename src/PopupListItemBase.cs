/*
 * A component whose Start and Update hooks are both empty, adding no behaviour.
 */
using UnityEngine;

public class PopupListItemBase : MonoBehaviour {

	void Start()
	{
	}

	void Update()
	{
	}
}
