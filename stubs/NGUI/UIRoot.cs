// Stand-in for the NGUI interface kit: UIRoot, the top of a UI hierarchy, with its virtual screen size.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> list = new List<UIRoot>();

	public int manualWidth = 1280;
	public int manualHeight = 720;

	/// <summary>The height of the virtual screen the UI is laid out for.</summary>
	public int activeHeight
	{
		get { return manualHeight; }
	}

	protected void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected void OnDisable() { list.Remove(this); }

	/// <summary>Sends the message to every object under every active root.</summary>
	public static void Broadcast(string funcName)
	{
		for (int i = 0, imax = list.Count; i < imax; ++i)
		{
			UIRoot root = list[i];
			if (root != null) root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
