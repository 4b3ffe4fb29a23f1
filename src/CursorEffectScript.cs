/*
 * Gives click feedback while time runs. Holding the left button moves a particle system to the
 * cursor's world point. A press spawns a cursor prefab for one second, snapped onto a collider
 * tagged Button, or else placed at the click point with the particle played. Releasing the button
 * stops the particle.
 */
using UnityEngine;

public class CursorEffectScript : MonoBehaviour 
{
	public GameObject pre_Cursor;
	public Camera uiCamera;
	public ParticleSystem particle;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.timeScale == 0)
			return;
		
		if(Input.GetMouseButton(0))
		{
			Vector3 pos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
			particle.transform.position = pos;
		}
		if(Input.GetMouseButtonDown(0))
		{
			// Presses spawn no cursor while the guide step is 10000.
			if(Singleton<ModuleGuideManager>.Instance.CurrentStep == 10000)
				return;
			GameObject cursor = NGUITools.AddChild(gameObject,pre_Cursor);
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			Vector3 pos =  ray.origin;
			RaycastHit lastkhit;
			Physics.Raycast(ray, out lastkhit, 100f);
			if(lastkhit.collider != null && lastkhit.collider.tag == "Button")
			{
				cursor.transform.position = lastkhit.collider.transform.position;
			}
			else
			{
				particle.Play();
				cursor.transform.position = new Vector3(pos.x,pos.y,0);
			}
			Destroy(cursor,1f);
		}
		if(Input.GetMouseButtonUp(0))
		{
			particle.Stop();
		}
	}
}
