/*
 * Holds a default index and a placement enum; its lifecycle hooks are empty.
 */
using UnityEngine;

public class PopupList : MonoBehaviour {

	public int defaultIndex;

	public enum Position
	{
		Auto,

		Above,

		Below,
	}

	void Start()
	{
	}
	
	void Update()
	{
	}
}
