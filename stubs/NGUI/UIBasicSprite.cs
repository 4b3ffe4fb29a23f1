// Stand-in for the NGUI interface kit: UIBasicSprite, the base of UISprite and UITexture (draw type, fill).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	protected Type mType = Type.Simple;
	protected float mFillAmount = 1.0f;

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	/// <summary>How much of a filled sprite shows, from 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
