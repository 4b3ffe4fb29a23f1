/*
 * A controller that only forwards touch start to ControllerBase and adds nothing of its own.
 */
using UnityEngine;
public class TestMove : ControllerBase 
{
    public override void OnTouch(Vector2 screenPos)
    {
        base.OnTouch(screenPos);
    }
}
