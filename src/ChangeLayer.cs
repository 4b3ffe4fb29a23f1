using UnityEngine;

/// <summary>
/// Puts an object and everything under it on a layer given by name (LayerString).
/// </summary>
public class ChangeLayer
{
    public static void Set(GameObject go, string layerName)
    {
        if (go == null) return;
        NGUITools.SetLayer(go, LayerMask.NameToLayer(layerName));
    }
}
