/*
 * Shows a loading tip and stretches the background texture to the UIRoot's active height while
 * keeping its aspect ratio.
 */
using game.module.question;
using UnityEngine;

public class LoadingPanel : BasePanelScript
{
    public UILabel lb_info;
    public UITexture ui_texture;
    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        LocalSetting.addBold(lb_info, LoginPanel.GetLoadingTipsContent());
        UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);
        float height = ui_texture.height;
        float width = ui_texture.width;
        if (root == null)
            return;
        // Example: a 1024x512 texture under a root with activeHeight 640 becomes 1280x640. Without
        // a UIRoot the size stays as authored.
        width =(width / height) * root.activeHeight;
        ui_texture.height = Mathf.RoundToInt(root.activeHeight);
        ui_texture.width = Mathf.RoundToInt(width);
    }


    void Update()
    {
    }
}
