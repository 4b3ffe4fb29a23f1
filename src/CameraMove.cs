/*
 * Empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
