/*
 * Post-processing effect that passes each rendered camera frame through a material built from
 * curShader, setting _LuminosityAmount from grayScaleAmount. ExecuteInEditMode makes it run in the
 * editor too. Start disables it where image effects or the shader aren't supported.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SceneGray : MonoBehaviour
{

    public Shader curShader;
    private Material curMaterial;

    public float grayScaleAmount = 1.0f;

    /// <summary>
    /// Created from curShader on first read and flagged HideAndDontSave. OnDisable destroys it, and
    /// the next read builds a new one.
    /// </summary>
    public Material material
    {
        get
        {
            if (curMaterial == null)
            {
                curMaterial = new Material(curShader);
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }

            return curMaterial;
        }
    }


    void Start()
    {
        grayScaleAmount = Mathf.Clamp(grayScaleAmount, 0.0f, 1.0f);

        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
           
            return;
        }

        if (curShader != null && !curShader.isSupported)
        { 
            enabled = false;
        }
       

    }


    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        // Without a shader, the frame is copied through unchanged.
        if (curShader != null)
        {
            material.SetFloat("_LuminosityAmount", grayScaleAmount);
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }
    void Update()
    {

    }

    void OnDisable()
    {
        if (curMaterial)
        {
            DestroyImmediate(curMaterial);
        }
    }
}
