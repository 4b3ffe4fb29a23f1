/*
 * Defeat panel that starts hidden; its OK button, hooked once in Awake, leaves the stage through
 * GameStatus.OnExit.
 */
using UnityEngine;

public class BattleFailPanel : BasePanelScript
{
    #region Field
    // UI按钮
    public UIButton BtnOk;
    #endregion

    #region Method

    void Awake()
    {
        SetShow(false);
        UIEventListener listener = UIEventListener.Get(BtnOk.gameObject);
        listener.onClick += StageOut;
    }

    void OnEnable()
    {
        InitVariables();
    }

    private void InitVariables()
    {
    }

    public void StageOut(GameObject obj)
    {
        Singleton<GameStatus>.Instance.OnExit();
    }
    #endregion

    void Update()
    {
    }
}
