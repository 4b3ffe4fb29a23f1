// Stand-in for the NGUI interface kit: UILabel keeps its text and style; a label that resizes itself
// takes the size of its printed text.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	string mText = "";
	int mFontSize = 16;
	Overflow mOverflow = Overflow.ShrinkContent;
	NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	public bool applyGradient = false;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			ProcessText();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			mFontSize = Mathf.Clamp(value, 0, 256);
			ProcessText();
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			mOverflow = value;
			ProcessText();
		}
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}

	/// <summary>Fits the label to its text where its overflow method says it resizes.</summary>
	void ProcessText()
	{
		if (mOverflow == Overflow.ResizeFreely)
		{
			Vector2 size = NGUIText.CalculatePrintedSize(mText, mFontSize, 0);
			width = Mathf.CeilToInt(size.x);
			height = Mathf.CeilToInt(size.y);
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			Vector2 size = NGUIText.CalculatePrintedSize(mText, mFontSize, width);
			height = Mathf.CeilToInt(size.y);
		}
	}

	public override void MakePixelPerfect()
	{
		ProcessText();
	}
}
