// Stand-in for the NGUI interface kit: pivot offsets and widget bounds used by the layout components.
using UnityEngine;

static class NGUIMath
{
	/// <summary>The pivot as a fraction of the size: x 0 left to 1 right, y 0 bottom to 1 top.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	/// <summary>A rectangle in a transform's local space.</summary>
	public struct Rect2
	{
		public bool valid;
		public float xMin, yMin, xMax, yMax;

		public float width { get { return valid ? xMax - xMin : 0f; } }
		public float height { get { return valid ? yMax - yMin : 0f; } }

		public void Encapsulate(float x0, float y0, float x1, float y1)
		{
			if (!valid)
			{
				valid = true;
				xMin = x0; yMin = y0; xMax = x1; yMax = y1;
				return;
			}
			if (x0 < xMin) xMin = x0;
			if (y0 < yMin) yMin = y0;
			if (x1 > xMax) xMax = x1;
			if (y1 > yMax) yMax = y1;
		}

		public void Encapsulate(Rect2 r)
		{
			if (r.valid) Encapsulate(r.xMin, r.yMin, r.xMax, r.yMax);
		}
	}

	/// <summary>
	/// Bounds of the widgets on the transform and under it, in the transform's own space (positions and
	/// scales of the objects in between applied, rotations ignored).
	/// </summary>
	public static Rect2 CalculateRelativeWidgetBounds(Transform root, bool considerInactive)
	{
		Rect2 r = new Rect2();
		Add(root, Vector3.zero, Vector3.one, considerInactive, ref r);
		return r;
	}

	static void Add(Transform t, Vector3 offset, Vector3 scale, bool considerInactive, ref Rect2 r)
	{
		if (!considerInactive && !t.gameObject.activeSelf) return;
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null && (considerInactive || w.enabled))
		{
			Vector2 po = GetPivotOffset(w.pivot);
			float x0 = -po.x * w.width, y0 = -po.y * w.height;
			float x1 = x0 + w.width, y1 = y0 + w.height;
			r.Encapsulate(offset.x + x0 * scale.x, offset.y + y0 * scale.y, offset.x + x1 * scale.x, offset.y + y1 * scale.y);
		}
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			Vector3 lp = c.localPosition, ls = c.localScale;
			Vector3 childOffset = new Vector3(offset.x + lp.x * scale.x, offset.y + lp.y * scale.y, offset.z + lp.z * scale.z);
			Vector3 childScale = new Vector3(scale.x * ls.x, scale.y * ls.y, scale.z * ls.z);
			Add(c, childOffset, childScale, considerInactive, ref r);
		}
	}
}
