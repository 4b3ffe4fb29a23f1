/*
 * Shows the 2D guide mask's skip button only while a module guide is running. Clicking it marks
 * the guide as skipped, finishes it, closes the GuideMask panel and destroys this object.
 */
using UnityEngine;

public class GuideMask : BasePanelScript {
    public GameObject m_pJumpGuide;

    public void OnEnable()
    {
        UIEventListener.Get(m_pJumpGuide).onClick = JumpGuide_OnClickHandler;
        Init();
    }

    private void Init()
    {
        // The check runs on every enable, so the button follows the guide state each time the mask
        // reopens.
        if(Singleton<ModuleGuideManager>.Instance.IsGuiding())
        {
            m_pJumpGuide.SetActive(true);
        }
        else
        {
            m_pJumpGuide.SetActive(false);
        }
    }

    public void JumpGuide_OnClickHandler(GameObject target)
    {
        if (null == target)
        {
            return;
        }
        Singleton<ModuleGuideManager>.Instance.m_isJumpGuide = true;
        Singleton<ModuleGuideManager>.Instance.FinishGuide();
        UIManager.mInstance.Close(HudType.GuideMask, PanelCloseType.Hidden);
        Destroy(gameObject);
    }
}
