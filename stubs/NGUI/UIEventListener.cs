// Stand-in for the NGUI interface kit: UIEventListener holds delegates for the events that UICamera
// sends to its object (OnClick, OnPress, OnDrag, ...).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onHover;
	public BoolDelegate onPress;
	public FloatDelegate onScroll;
	public VectorDelegate onDrag;
	public VoidDelegate onDragOut;

	protected void OnClick() { if (onClick != null) onClick(gameObject); }
	protected void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
	protected void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	protected void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
	protected void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	protected void OnDragOut(GameObject go) { if (onDragOut != null) onDragOut(gameObject); }

	/// <summary>The object's listener, added if it has none yet.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
