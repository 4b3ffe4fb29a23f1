// Stand-in for the NGUI interface kit: UIWidget keeps a widget's color, alpha, size, pivot and depth.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public virtual Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(value, minWidth); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(value, minHeight); }
	}

	/// <summary>The widget's size in its own space.</summary>
	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public virtual Material material { get { return null; } set { } }

	public virtual Texture mainTexture { get { return null; } set { } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Gives the widget the size of what it shows, where that is known.</summary>
	public virtual void MakePixelPerfect() { }
}
