// Stand-in for the NGUI interface kit: UIScrollBar, a slider whose thumb covers barSize of its length.
using UnityEngine;

public class UIScrollBar : UISlider
{
	protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
