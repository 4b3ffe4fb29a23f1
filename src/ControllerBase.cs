/*
 * Base for input controllers: at Start it registers with the scene's InputManager before running
 * Init, and on destroy it unregisters if an InputManager can still be found.
 */
using UnityEngine;

public class ControllerBase : MonoBehaviour 
{
	void Start()
	{
		SingletonUnity<InputManager>.Instance.AddController(this);
		Init();
	}

	/// <summary>
	/// Gets or sets the direction.
	/// </summary>
	/// <value>The direction.</value>
	public float Direction{get;set;}

	public virtual void Init(){}
	public virtual void OnTouch(Vector2 screenPos){}
	public virtual void OnTouching(Vector2 screenPos){}
	public virtual void OnTouchMove(Vector2 screenPos){}
	public virtual void OnTouchEnd(Vector2 screenPos){}

	void OnDestroy()
	{
		if(this != null && SingletonUnity<InputManager>.Instance != null)
			SingletonUnity<InputManager>.Instance.RemoveController(this);
	}
}
