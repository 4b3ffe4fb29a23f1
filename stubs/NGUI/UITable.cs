// Stand-in for the NGUI interface kit: UITable places its children one after another by their own sizes
// (the bounds of their widgets), in rows of 'columns' (0: one row), with padding around each.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	protected bool mReposition = false;

	/// <summary>Setting it lays the table out again on its next Update.</summary>
	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	/// <summary>Places the children now, then calls onReposition.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = UIGrid.ChildList(transform, hideInactive, (UIGrid.Sorting)sorting);
		if (list.Count > 0) RepositionVariableSize(list);
		if (onReposition != null) onReposition();
	}

	protected void RepositionVariableSize(List<Transform> children)
	{
		int count = children.Count;
		int cols = columns > 0 ? count / columns + 1 : 1;
		int rows = columns > 0 ? columns : count;

		NGUIMath.Rect2[,] bounds = new NGUIMath.Rect2[cols, rows];
		NGUIMath.Rect2[] boundsRows = new NGUIMath.Rect2[rows];
		NGUIMath.Rect2[] boundsCols = new NGUIMath.Rect2[cols];

		int x = 0, y = 0;
		for (int i = 0; i < count; ++i)
		{
			Transform t = children[i];
			NGUIMath.Rect2 b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
			Vector3 scale = t.localScale;
			if (!b.valid) b.Encapsulate(0f, 0f, 0f, 0f);
			b.xMin *= scale.x; b.xMax *= scale.x;
			b.yMin *= scale.y; b.yMax *= scale.y;
			bounds[y, x] = b;
			boundsRows[x].Encapsulate(b);
			boundsCols[y].Encapsulate(b);
			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
			}
		}

		x = 0;
		y = 0;
		float xOffset = 0f, yOffset = 0f;
		Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
		for (int i = 0; i < count; ++i)
		{
			Transform t = children[i];
			NGUIMath.Rect2 b = bounds[y, x];
			NGUIMath.Rect2 br = boundsRows[x];
			NGUIMath.Rect2 bc = boundsCols[y];

			Vector3 pos = t.localPosition;
			// Each child's bounds start at the cell's left edge and, going down, at its top edge.
			pos.x = xOffset - b.xMin + padding.x;
			pos.x += Mathf.Lerp(0f, br.width - b.width, po.x);
			if (direction == Direction.Down)
			{
				pos.y = -yOffset - b.yMax - padding.y;
				pos.y -= Mathf.Lerp(bc.height - b.height, 0f, po.y);
			}
			else
			{
				pos.y = yOffset - b.yMin + padding.y;
				pos.y += Mathf.Lerp(0f, bc.height - b.height, po.y);
			}
			t.localPosition = pos;

			xOffset += br.width + padding.x * 2f;
			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
				xOffset = 0f;
				yOffset += bc.height + padding.y * 2f;
			}
		}

		// Moves the block so that its pivot point sits on the table's origin.
		if (pivot != UIWidget.Pivot.TopLeft)
		{
			NGUIMath.Rect2 all = new NGUIMath.Rect2();
			for (int i = 0; i < count; ++i)
			{
				Transform t = children[i];
				NGUIMath.Rect2 b = bounds[i / rows, i % rows];
				Vector3 p = t.localPosition;
				all.Encapsulate(p.x + b.xMin, p.y + b.yMin, p.x + b.xMax, p.y + b.yMax);
			}
			Vector2 tp = NGUIMath.GetPivotOffset(pivot);
			float fx = Mathf.Lerp(all.xMin, all.xMax, tp.x);
			float fy = Mathf.Lerp(all.yMin, all.yMax, tp.y);
			for (int i = 0; i < count; ++i)
			{
				Transform t = children[i];
				Vector3 p = t.localPosition;
				p.x -= fx;
				p.y -= fy;
				t.localPosition = p;
			}
		}
	}
}
