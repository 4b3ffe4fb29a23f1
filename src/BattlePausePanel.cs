/*
 * Pause dialog opened by the battle HUD, which sets Time.timeScale to 0. Both buttons close the
 * dialog and restore timeScale to 1, and Quit also sends the stage quit_game message.
 */
using UnityEngine;

public class BattlePausePanel : BasePanelScript
{
   public GameObject obj_Quit;
    public GameObject obj_Resume;

    public override void OnBaseStart()
    {
        base.OnBaseStart();

        UIEventListener.Get(obj_Quit).onClick = OnClick_Quit;
        UIEventListener.Get(obj_Resume).onClick = OnClick_Resume;
    }

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
    }

    public virtual void OnClick_Quit(GameObject go)
    {
        UIManager.mInstance.Close(HudType.BattlePausePanel, PanelCloseType.None);
        Messenger.Invoke(StageChannel.Get(StageMsg.quit_game));
        Time.timeScale = 1;
    }

    public virtual void OnClick_Resume(GameObject go)
    {
        Time.timeScale = 1;
        UIManager.mInstance.Close(HudType.BattlePausePanel, PanelCloseType.None);
    }
}
