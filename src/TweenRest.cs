/*
 * Replays a widget's tweens each time it is shown: on enable it re-enables and rewinds every
 * TweenScale, TweenAlpha, TweenPosition or TweenRotation present on the same GameObject.
 */
using UnityEngine;

public class TweenRest : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private  void OnEnable()
	{
		// Each tween type is handled only if that component exists.
		if(gameObject.GetComponent<TweenScale>())
		{
			gameObject.GetComponent<TweenScale>().enabled = true;
			gameObject.GetComponent<TweenScale>().ResetToBeginning();
		}
		if(gameObject.GetComponent<TweenAlpha>())
		{
			gameObject.GetComponent<TweenAlpha>().enabled = true;
			gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		}
		if(gameObject.GetComponent<TweenPosition>())
		{
			gameObject.GetComponent<TweenPosition>().enabled = true;
			gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		}
		if(gameObject.GetComponent<TweenRotation>())
		{
			gameObject.GetComponent<TweenRotation>().enabled = true;
			gameObject.GetComponent<TweenRotation>().ResetToBeginning();
		}
	}
	
}
