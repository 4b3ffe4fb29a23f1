/*
 * Each frame moves this object toward a point one unit above targetTrans at 8 units per second,
 * and destroys it once the target is null or within 0.1 units on the XZ plane.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour {
	public Transform targetTrans{ set; get;}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(targetTrans == null 
		   || Vector2.Distance(new Vector2(transform.position.x,transform.position.z),
		                       new Vector2(targetTrans.position.x,targetTrans.position.z))<=0.1f)
		{
			Destroy(gameObject);
		}else{
			transform.position = Vector3.MoveTowards(transform.position,targetTrans.position+new Vector3(0,1,0),Time.deltaTime*8);
		}
	}
}
