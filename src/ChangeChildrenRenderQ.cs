using UnityEngine;

/// <summary>
/// Draws a 3D model or particle effect under the interface at a given render queue, so that it shows
/// between the panels: every renderer under the object gets the queue when it is enabled and whenever
/// the queue changes.
/// </summary>
public class ChangeChildrenRenderQ : MonoBehaviour
{
    /// <summary>
    /// 3000 is the transparent queue; NGUI's panels start there, so 3100 draws above the lower ones.
    /// </summary>
    public int queue = 3100;
    private int _appliedQueue = -1;

    void OnEnable()
    {
        Apply();
    }

    void Update()
    {
        if (_appliedQueue != queue) Apply();
    }

    private void Apply()
    {
        _appliedQueue = queue;
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            Material[] materials = renderers[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                if (materials[j] != null) materials[j].renderQueue = queue;
            }
        }
    }
}
