/*
 * Opens the hero list. Every Show overload first passes the panel depth and the close callback,
 * builds the tabs, and clears item-use mode. The overloads then select a tab or set an experience
 * item. Closing shuts this panel and goes back toward the lobby.
 */
using UnityEngine;
using game.module.question;

/// <summary>
/// 英雄列表
/// </summary>
public class HeroTavernPanel : BasePanelScript {
    public HeroListContent heroListContent;
    public void Show() {
        heroListContent.parentDepth = gameObject.GetComponent<UIPanel>().depth;
        heroListContent.OnCloseHandler = OnCloseHandler;
        heroListContent.ChangeData();
        heroListContent.SetUseExp();
    }

    public void Show(bool OldTabMenu) {
        // The current index is read before Show(int) rebuilds the tabs; false selects tab 0.
        Show(OldTabMenu ? heroListContent.tabMenuManager.SelectedIndex : 0);
    }
    public void Show(int tabMenuIndex) {
        Show();
        heroListContent.SelectTabMenu(tabMenuIndex);
    }
    public void Show(ProtoItemInfo protoItemInfo) {
        Show();
        // This must follow Show(), which clears item-use mode through SetUseExp().
        heroListContent.SetUseExp(protoItemInfo);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void OnCloseHandler() {
        UIManager.mInstance.Close(HudType.HeroTavernPanel);
        Singleton<BacktrackManager>.Instance.Back(1, PartType.Lobby);
    }
}
