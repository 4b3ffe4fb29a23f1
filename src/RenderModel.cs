/*
 * Serializable value type of fog, ambient light and lightmap settings built from UnityEngine types
 * such as Color, FogMode and Texture2D.
 */
using UnityEngine;

/// <summary>
/// 渲染设置，读Table用的
/// </summary>
[System.Serializable]
public struct RenderModel
{
    /// <summary>
    /// 物体id，应该和resources表一致
    /// </summary>
    public string id;
    /// <summary>
    /// Arrays are references, so copies of this struct share one lightmapFar array and changing its
    /// elements through one copy shows in all.
    /// </summary>
    public Texture2D[] lightmapFar;
    public bool fog;
    public Color fogColor;
    public FogMode fogMode;
    public float FogDensity;
    public float LinearFogStart;
    public float LinearFogEnd;
    public Color AmbientLight;
}
