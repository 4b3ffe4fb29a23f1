/*
 * Static helpers that convert positions between the main camera and a UI camera through screen
 * space, spawn a prefab under a parent, and tint an attached UISprite.
 */
using UnityEngine;

public class UiTools {

	#region 3d to 2d camera transform coordinate
	
	/// <summary>
	/// Coordinates the three D to two D.
	/// </summary>
	/// <returns>The 3d to 2d.</returns>
	/// <param name="_uiCamera">UI camera.</param>
	/// <param name="_targetPosition">Target position.</param>
	public static Vector3 WorldPositionTo2DCameraPosition(Camera _uiCamera, Vector3 _targetPosition)
	{
		// Goes through screen space, then zeroes z, dropping the depth that ScreenToWorldPoint
		// returned.
		Vector3 pos = Camera.main.WorldToScreenPoint(_targetPosition); 
		Vector3 targetpos = _uiCamera.ScreenToWorldPoint(pos);  
		targetpos.z = 0.0f;
		return targetpos;
	}
	
	public static Vector3 twoDCameraPositionToWorldPosition(Camera _uiCamera, Vector3 _targetPosition)
	{
		_targetPosition.z = 0;
		Vector3 pos = _uiCamera.WorldToScreenPoint(_targetPosition); 
		// A screen depth of 1 puts the result one unit in front of the main camera.
		pos.z = 1;
		Vector3 targetpos = Camera.main.ScreenToWorldPoint(pos);
		return targetpos;
	}
	
	#endregion
	
	#region ugui 
	public static GameObject CreateParticle(GameObject _particle, Transform _parent, Vector3 _localPosition)
	{
		GameObject particle = GameObject.Instantiate(_particle, _localPosition, Quaternion.identity) as GameObject; 
		particle.transform.parent = _parent;
		// Local position is set again after parenting, because assigning a parent keeps the world
		// position.
		particle.transform.localPosition = _localPosition;
		particle.transform.localScale = Vector3.one;
		return particle;
	}


	public static void SetUI_Grey(Transform tf)
	{
		// Multiplying by (0,1,1) zeroes red and keeps green, blue and alpha; SetUI_Light zeroes
		// green instead.
		tf.GetComponent<UISprite>().color = tf.GetComponent<UISprite>().color*new Color(0, 1, 1);
	}

	public static void SetUI_Light(Transform tf)
	{
		tf.GetComponent<UISprite>().color = tf.GetComponent<UISprite>().color*new Color(1, 0, 1);
	}

	#endregion
}
