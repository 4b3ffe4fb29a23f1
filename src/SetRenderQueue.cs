/*
 * Gives this object's renderer, or its particle system's renderer, a private copy of its shared
 * material with renderQueue set to the field value, and destroys that copy with the object.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

		private Material mMat;
		public int renderQueue = 3050;
	
	// Use this for initialization
	void Start () {
		Renderer ren = renderer;
		if (ren == null)
		{
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if(ps!=null)
			{
				ren=ps.renderer;
			}
		}
		if (ren != null)
		{
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
		}
	}
	
	void OnDestroy ()
	{
		if (mMat != null) Destroy(mMat);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
