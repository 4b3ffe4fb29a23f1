// Stand-in for the NGUI interface kit: UISprite shows a named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;

	/// <summary>The sprite's atlas; the blank atlas while none is set (art the project does not ship).</summary>
	public UIAtlas atlas
	{
		get { return mAtlas != null ? mAtlas : UIAtlas.Blank; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public override Material material
	{
		get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; }
	}

	public override Texture mainTexture
	{
		get { Material mat = material; return (mat != null) ? mat.mainTexture : null; }
	}

	/// <summary>The atlas entry for spriteName, or null; without an atlas, a blank entry of the widget's size.</summary>
	public UISpriteData GetAtlasSprite()
	{
		if (mAtlas == null) return new UISpriteData { name = mSpriteName, width = width, height = height };
		return mAtlas.GetSprite(mSpriteName);
	}

	public override void MakePixelPerfect()
	{
		UISpriteData sd = GetAtlasSprite();
		if (sd == null) return;
		if (mType == Type.Simple || mType == Type.Filled)
		{
			width = sd.width;
			height = sd.height;
		}
	}
}
