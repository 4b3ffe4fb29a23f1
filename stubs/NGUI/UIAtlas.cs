// Stand-in for the NGUI interface kit: UIAtlas, a material with named sprite rectangles (UISpriteData).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;

	public List<UISpriteData> spriteList = new List<UISpriteData>();

	static UIAtlas mBlank;

	/// <summary>The atlas of sprites whose art the project does not ship: a blank material and texture.</summary>
	internal static UIAtlas Blank
	{
		get
		{
			if (mBlank == null)
			{
				GameObject go = new GameObject("Blank atlas");
				go.SetActive(false);
				mBlank = go.AddComponent<UIAtlas>();
				mBlank.spriteMaterial = new Material((Shader)null);
				mBlank.spriteMaterial.mainTexture = new Texture2D(1, 1);
			}
			return mBlank;
		}
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < spriteList.Count; ++i)
		{
			UISpriteData sd = spriteList[i];
			if (sd != null && sd.name == name) return sd;
		}
		return null;
	}
}

/// <summary>One sprite of an atlas: its name and rectangle in pixels.</summary>
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;
}
