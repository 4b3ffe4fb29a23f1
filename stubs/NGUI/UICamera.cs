// Stand-in for the NGUI interface kit: UICamera sends input events to UI objects (OnClick, OnPress,
// OnHover, ...), by SendMessage as NGUI does. With no renderer to hit-test against, the host says which
// object the pointer is on: UICamera.Click(go) presses, releases and clicks it; UICamera.Hover(go)
// moves the pointer onto it (null: off the UI).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The camera that drew the UI object the current event is for.</summary>
	public static Camera currentCamera;

	/// <summary>The UI object under the pointer, or null.</summary>
	public static GameObject hoveredObject;

	/// <summary>True while the pointer is on a UI object.</summary>
	public static bool isOverUI
	{
		get { return hoveredObject != null; }
	}

	/// <summary>Whether a UI object lies under the screen position: the one the host reported with Hover.</summary>
	public static bool Raycast(Vector3 inPos)
	{
		return hoveredObject != null && hoveredObject.activeInHierarchy;
	}

	/// <summary>Sends the event to the object's scripts, as NGUI's input handling does.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// A tap on the object: OnPress(true), OnPress(false), then OnClick, which fires its UIEventListener.onClick,
	/// its UIButton's onClick delegates and every OnClick method of its scripts. An inactive object, or one
	/// whose collider is off, takes no events; returns whether the click was delivered.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (!CanReceive(go)) return false;
		GameObject before = hoveredObject;
		hoveredObject = go;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		if (CanReceive(go)) Notify(go, "OnClick", null);
		hoveredObject = before;
		return true;
	}

	/// <summary>Moves the pointer onto the object (null: off the UI), sending OnHover(false) and OnHover(true).</summary>
	public static void Hover(GameObject go)
	{
		if (go != null && !CanReceive(go)) go = null;
		if (hoveredObject == go) return;
		if (hoveredObject != null) Notify(hoveredObject, "OnHover", false);
		hoveredObject = go;
		if (go != null) Notify(go, "OnHover", true);
	}

	static bool CanReceive(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}
}
