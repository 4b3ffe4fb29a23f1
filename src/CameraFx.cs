/*
 * Draws the camera's image through a shader-backed material when one is set, and copies it through
 * unchanged when none is set. The material is created lazily from curShader. SetMaterial swaps the
 * shader by name. ExecuteInEditMode makes the effect run in the editor too.
 */
using UnityEngine;
[ExecuteInEditMode]
public class CameraFx: MonoBehaviour {
	public Shader curShader;
	private Material curMaterial;
    public float grayScaleAmount = 1.0f;
    bool isRefresh = true;
	void Start () {
	}
    public Material material
    {
        get
        {
            // Creates the material on first use. HideAndDontSave keeps it out of the scene and out
            // of saving, so OnDisable has to destroy it by hand.
            if (curMaterial == null)
            {
                curMaterial = new Material(curShader);
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
             return curMaterial;
        }
    }

    public void SetMaterial(string shaderStr)
    {
        // If Shader.Find returns null, curShader becomes null and later frames pass the image
        // straight through. The existing material is only retargeted when it has already been
        // created.
        curShader = Shader.Find(shaderStr);
        if (curShader != null && curMaterial != null)
        {
            curMaterial.shader = curShader;
            isRefresh = true;
        }
    }
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        // Reading the material property here creates the material when SetMaterial ran before any
        // frame was rendered.
        if (curShader != null)
        {
           
            Graphics.Blit(sourceTexture, destTexture, material);
            
        }
        else
        {
            if (isRefresh)
            {
                isRefresh = false;
                if (curMaterial != null)
                {
                    Graphics.Blit(sourceTexture, destTexture, curMaterial);
                }
            }
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

	/// <summary>
	/// Destroys the hidden material so it does not leak. The material property creates a fresh one
	/// if the component is enabled again.
	/// </summary>
	void OnDisable () {
		if(curMaterial){
			DestroyImmediate(curMaterial);
		}
	}
}
