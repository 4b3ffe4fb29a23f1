/*
 * Looks up the single mask panel from UIManager on first access and opens it as a manually closed
 * overlay. Close destroys it, so the next access looks it up again.
 */
using UnityEngine;

public class MaskPanel : BasePanelScript
{
    public static MaskPanel _Instance;
    public static MaskPanel mInstance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = UIManager.mInstance.GetTarget<MaskPanel>(HudType.MaskPanel);
            }
            return _Instance;
        }
    }

    /// <summary>
    /// A depth or z of 0 keeps the panel's current value; the default alpha of 0.01 leaves the mask
    /// nearly invisible.
    /// </summary>
    public void Show(float alpha = 0.01f, int depth = 0, float z = 0)
    {
        UIManager.mInstance.AddOpen(HudType.MaskPanel, PanelCloseType.Manual);
        panel.alpha = alpha;
        if (depth > 0) { panel.depth = depth; }
        if (z != 0) { panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y, z); }
    }
    
    public void Close()
    {
        UIManager.mInstance.Close(HudType.MaskPanel, PanelCloseType.Destroy);
    }
}
