/*
 * Turns touches into button clicks. At touch start it raycasts from this object's camera into
 * clayer and remembers the CButtonBase on the hit collider. At touch end it clicks that button and
 * resets. OnOver clears the button and the counters and marks the gesture over, so a second end
 * without a new start is ignored.
 */
using UnityEngine;

public class ControllerAward : ControllerBase
{
    /// <summary>
    /// This class only resets time to zero, so JudgeClick fires whenever clickTime is above zero.
    /// </summary>
    private float time;

    //滑动距离
    public float moveLength;

    private Camera mainCamera;
    public LayerMask clayer;
    /// <summary>
    /// 点击的Button
    /// </summary>
    private CButtonBase currentButton;

    private bool isOver;

    //两个时间最小阀门,当指针时间小于该值认定为点击
    public float clickTime = 1.2f;
    public override void Init()
    {
        base.Init();
        mainCamera = GetComponent<Camera>();
    }
    
    private void OnHover()
    {
        if (currentButton != null)
            currentButton.OnHover();
    }
    
    private void OnClick()
    {
        if (currentButton != null)
            currentButton.OnClick();
    }
    
    private void OnOver()
    {
        if (currentButton != null)
            currentButton.OnOver();

        moveLength = 0f;
        time = 0f;
        currentButton = null;
        isOver = true;
    }

    //开始触屏
    public override void OnTouch(Vector2 screenPos)
    {
        base.OnTouch(screenPos);
        isOver = false;
        Rayhit(screenPos);
    }

    //触屏结束
    public override void OnTouchEnd(Vector2 screenPos)
    {
        if (isOver)
            return;
        base.OnTouchEnd(screenPos);
        JudgeClick();
        OnOver();
    }
    
    //判断是否点到了button
    private void JudgeClick()
    {
        if (time < clickTime)//小于单击认定时间
        {
            //发送点击
            OnClick();
        }
    }
    
    //判断是否移动到Button
    private void Rayhit(Vector2 screenPos)
    {
        Ray ray = mainCamera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, clayer.value))
        {
            // A miss keeps the null left by OnOver, and a hit on a collider without CButtonBase
            // also gives null; the click goes to this button wherever the finger lifts.
            currentButton = hit.collider.GetComponent<CButtonBase>();
        }
    }

    //判断是否触碰到Button
    public bool JudgeButton(Vector2 screenPos)
    {
        Ray ray = mainCamera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, clayer.value))
        {
            return true;
        }
        return false;
    }


}
