/*
 * Rules notice whose close button, wired once at start, closes the NoticePanel hud that
 * TowerMapPanel's rule button opens.
 */
using UnityEngine;

public class TowerNoticePanel : BasePanelScript
{
    public GameObject obj_close;

    public override void OnBaseStart()
    {
        base.OnBaseStart();
        UIEventListener.Get(obj_close).onClick = Close_OnClickHandler;     
    }

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
    }

    public void Close_OnClickHandler(GameObject go) 
    {
        UIManager.mInstance.Close(HudType.NoticePanel, PanelCloseType.None);
    }
}
