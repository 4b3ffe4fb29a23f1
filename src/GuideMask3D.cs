/*
 * Runs the 3D guide mask. On enable it wires the skip button and sets up a bouncing tip arrow from
 * the current guide event's direction and offset. Skipping marks the guide as skipped, finishes
 * it, closes the GuideMask panel and destroys this object.
 */
using UnityEngine;

public class GuideMask3D : MonoBehaviour
{
    public UISprite tips;
    public GameObject m_pJumpGuide;
    void OnEnable()
    {
        UIEventListener.Get(m_pJumpGuide).onClick = JumpGuide_OnClickHandler;
        ShowArrow();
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
    void ShowArrow()
    {
        Debug.Log(Singleton<ModuleGuideManager>.Instance._index.ToString());
        // Direction 0 keeps the current rotation and uses a bottom pivot, and 1 and 3 turn the
        // arrow -90 and 90 degrees. Direction 2 flips it 180 degrees with a top pivot, and other
        // values change nothing.
        switch (Singleton<ModuleGuideManager>.Instance.currentEvent.data.direction)
        {
            case 0: tips.pivot = UIWidget.Pivot.Bottom;
                break;
            case 1:
                tips.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                break;
            case 2:
                tips.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                tips.pivot = UIWidget.Pivot.Top;
                break;
            case 3:
                tips.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
        }
        tips.gameObject.SetActive(true);
        TweenPosition tp = tips.GetComponent<TweenPosition>();
        // The arrow slides 45 units down from the event's offset and squashes to 60% height. For
        // example, dx 10 and dy 50 move it from (10, 50) to (10, 5).
        tp.from = new Vector3(Singleton<ModuleGuideManager>.Instance.currentEvent.data.dx, Singleton<ModuleGuideManager>.Instance.currentEvent.data.dy, 0);
        tp.to = new Vector3(Singleton<ModuleGuideManager>.Instance.currentEvent.data.dx, Singleton<ModuleGuideManager>.Instance.currentEvent.data.dy-45, 0);
        TweenScale ts = tips.GetComponent<TweenScale>();
        ts.from = Vector3.one;
        ts.to = new Vector3(1,0.6f,1);
    }
}
