/*
 * Close destroys the GameObject this component is attached to.
 */
using UnityEngine;


public class OrcDestroyObject : MonoBehaviour
{
	public void Close()
	{
		DestroyObject(gameObject);	
	}
}
