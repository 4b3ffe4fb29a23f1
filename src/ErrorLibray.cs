/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class ErrorLibray : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
