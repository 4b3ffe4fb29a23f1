/*
 * On Awake, shrinks the object for aspect ratios under 1.5, then removes itself.
 */
using UnityEngine;

public class UIRatio : MonoBehaviour {

	void Awake()
	{
		float ratio = (float)Screen.width / (float)Screen.height;
		if(ratio < 1.5f)
		{
			transform.localScale *= (ratio/1.5f);
		}

		Destroy(this);
	}
}
