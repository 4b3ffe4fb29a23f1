/*
 * Tracks a single drag on screen. On touch it records the start point, and on each move it sets
 * direction to 1 for upward or -1 otherwise. Update calls whatever StateBehaviour delegate is
 * current. OnMove and OnLimitEnd swap in Move and LimitEnd, and OnReach clears the delegate so no
 * step runs.
 */
using UnityEngine;
public class ControllerTower : ControllerBase {

    Vector3 StartPos;
    Vector3 CurrentPos;
    int direction;
    float speed;

    ActionDelegate StateBehaviour;
    float Hight;
    float bottom;
    float each = 4f;

    public override void Init()
    {
        base.Init();
    }
    public override void OnTouch(Vector2 screenPos)
    {
        base.OnTouch(screenPos);
        StartPos = screenPos;
        CurrentPos = StartPos;
    }
    public override void OnTouching(Vector2 screenPos)
    {
        base.OnTouching(screenPos);
        // The direction comes from the difference since the previous sample, not from the start
        // point. No vertical change counts as -1.
        if (screenPos.y - CurrentPos.y > 0)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
        CurrentPos = screenPos;
    }

    public override void OnTouchEnd(Vector2 screenPos)
    {
        base.OnTouchEnd(screenPos);
        CurrentPos = screenPos;       
    }




    void Update()
    {
        if (StateBehaviour != null)
        {
            StateBehaviour();
        }
    }


    void OnMove()
    {
        StateBehaviour = Move;
    }

    void Move()
    {

    }

    void OnLimitEnd()
    {
        StateBehaviour = LimitEnd;
    }

    void LimitEnd()
    {
    }

    void OnReach()
    {
        StateBehaviour = null;
    }

}
