// Stand-in for the NGUI interface kit: NGUITools, helpers to add, find, show, hide and destroy UI objects.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Shows or hides the object.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>
	/// Destroys the object (a Transform: its object). A destroyed object leaves its parent at once, so
	/// layouts run in the same frame no longer count it.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform)
		{
			Transform t = (Transform)obj;
			GameObject go = t.gameObject;
			t.parent = null;
			Object.Destroy(go);
		}
		else if (obj is GameObject)
		{
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			Object.Destroy(go);
		}
		else Object.Destroy(obj);
	}

	/// <summary>A copy of the prefab as a child of the parent, at its origin, unrotated, unscaled, on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			go.name = prefab.name;
			Attach(go, parent);
		}
		return go;
	}

	/// <summary>A new empty child of the parent, at its origin, on its layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null) Attach(go, parent);
		return go;
	}

	/// <summary>Makes go a child of the parent, at its origin, on its layer.</summary>
	static void Attach(GameObject go, GameObject parent)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>A new child carrying a widget of type T at the given depth.</summary>
	public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
	{
		GameObject child = AddChild(go);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth;
		return widget;
	}

	/// <summary>A new child sprite showing the atlas's sprite, above the widgets already there.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		return AddSprite(go, atlas, spriteName, CalculateNextDepth(go));
	}

	/// <summary>A new child sprite showing the atlas's sprite, at the given depth.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
	{
		UISprite sprite = AddWidget<UISprite>(go, depth);
		sprite.type = UIBasicSprite.Type.Simple;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>One more than the highest depth of the widgets on and under the object.</summary>
	public static int CalculateNextDepth(GameObject go)
	{
		if (go == null) return 0;
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		if (widgets != null)
			for (int i = 0; i < widgets.Length; ++i)
				depth = Mathf.Max(depth, widgets[i].depth);
		return depth + 1;
	}

	/// <summary>Puts the object and everything under it on the layer.</summary>
	public static void SetLayer(GameObject go, int layer)
	{
		if (go == null) return;
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i)
			SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>The first component of type T on the object or on one above it.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		Transform t = go.transform;
		while (t != null)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
			t = t.parent;
		}
		return null;
	}

	/// <summary>Fits the object's box collider to the bounds of its widgets.</summary>
	public static void UpdateWidgetCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) return;
		NGUIMath.Rect2 b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, false);
		if (!b.valid) return;
		box.center = new Vector3((b.xMin + b.xMax) * 0.5f, (b.yMin + b.yMax) * 0.5f, 0f);
		box.size = new Vector3(b.width, b.height, 0f);
	}

	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}
