// Stand-in for the NGUI interface kit: UISprite shows a named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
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

	/// <summary>The atlas entry for spriteName, or null.</summary>
	public UISpriteData GetAtlasSprite()
	{
		return (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null;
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
