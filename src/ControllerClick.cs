/*
 * Clicks buttons hit by touch rays, with a hold-time limit and a repeat limit. A touch start
 * raycasts into clayer and keeps the CButtonBase it hits. While the touch is held, each frame over
 * any clayer collider adds frame time and calls OnHover, and leaving every collider ends the
 * gesture through OnOver. A touch end clicks only if the hold stayed under clickTime and at least
 * minTime has passed since the last click.
 */
using UnityEngine;

public class ControllerClick : ControllerBase
{
    private float time;
    //滑动距离


    public Vector2 startPos;
    public Vector2 currentPos;
    public float moveLength;
    public float minPixels;

    private float time_touch;

    private float moveDistance;

    private Camera mainCamera;
    public LayerMask clayer;
    /// <summary>
    /// 点击的Button
    /// </summary>
    private CButtonBase currentButton;

    private bool isOver;

    //两个时间最小阀门,当指针时间小于该值认定为点击
    public float clickTime = 1.2f;

    private float minTime = 0.7f;
    //windows.keyUp到此时间，按键可以重新生效
    public override void Init()
    {
        base.Init();
        // Screen.height is an int, so this is integer division: 1080 pixels gives 10.
        minPixels = Screen.height / 100;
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
        startPos = screenPos;
        isOver = false;
        Rayhit(screenPos);
    }

    //触屏中
    public override void OnTouching(Vector2 screenPos)
    {
        if (isOver)
            return;
        base.OnTouching(screenPos);
        currentPos = screenPos;
        moveDistance = Vector2.Distance(startPos, currentPos);
        // Checks for any collider in clayer, not for the button chosen at touch start.
        if (JudgeButton(screenPos))
        {
            if (moveDistance > minPixels)
            {
                // Movement is summed only in steps above minPixels; the click test does not read
                // moveLength.
                moveLength += moveDistance;
                startPos = currentPos;
            }
            time += Time.deltaTime;
            OnHover();
        }
        else
        {
            OnOver();
        }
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
        // Example: a click at 5.0 s blocks touch ends until 5.7 s; time_touch starts at zero, so
        // nothing clicks in the first 0.7 s after startup.
        if (Time.realtimeSinceStartup - time_touch < minTime)//设置生效间隔
            return;

        if (time < clickTime)//小于单击认定时间
        {
            time_touch = Time.realtimeSinceStartup;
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
