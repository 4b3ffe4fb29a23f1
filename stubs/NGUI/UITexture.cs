// Stand-in for the NGUI interface kit: UITexture shows one texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	Material mMat;

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public override Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	public override void MakePixelPerfect()
	{
		if (mTexture == null) return;
		if (mType == Type.Simple || mType == Type.Filled)
		{
			width = mTexture.width;
			height = mTexture.height;
		}
	}
}
