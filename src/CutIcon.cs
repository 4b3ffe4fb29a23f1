/*
 * Runs a masking shader over a sprite's texture: a hidden material is built from curShader, given
 * four fixed rate and offset values plus the mask texture, and used by a multi-tap blit in Start
 * and by Blit in OnRenderImage. Because of ExecuteInEditMode this also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CutIcon : MonoBehaviour 
{
	private Material curMaterial;
	public Shader curShader;
	public UISprite spr;
	public Texture mask;
	public Material material 
	{
		get 
		{
			if(curMaterial == null)
			{
				curMaterial = new Material(curShader);
				curMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return curMaterial;
		}
	}
	// Use this for initialization
	void Start () 
	{
		if(curMaterial == null)
		{
			curMaterial = new Material(curShader);
			curMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		curMaterial.SetFloat("_WidthRate",0.04101563f);
		curMaterial.SetFloat("_HeightRate",0.08203125f);
		curMaterial.SetFloat("_XOffset",0.4980469f);
		curMaterial.SetFloat("_YOffset",0.9169922f);
		curMaterial.SetTexture("_Mask",mask);
		Graphics.BlitMultiTap(spr.material.mainTexture,null,curMaterial,new Vector2(0,0));
	}
	void OnRenderImage(Texture sourceTexture, Texture destTexture)  
    {  
        if (curShader != null)  
        {  
			material.SetFloat("_WidthRate",0.04101563f);
			material.SetFloat("_HeightRate",0.08203125f);
			material.SetFloat("_XOffset",0.4980469f);
			material.SetFloat("_YOffset",0.9169922f);
			material.SetTexture("_Mask",mask);
			Graphics.Blit(sourceTexture,material);
        }  
    }  
	// Update is called once per frame
	void Update () 
	{
	}
	/// <summary>
	/// The material is HideAndDontSave, so it is not saved or cleaned up with the scene and has to
	/// be destroyed here; DestroyImmediate also works in edit mode.
	/// </summary>
	void OnDisable ()
    {
        if( curMaterial ) {
            DestroyImmediate( curMaterial ); 
        }
    }
}
