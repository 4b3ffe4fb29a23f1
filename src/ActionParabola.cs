/*
 * Parabolic action that captures the transform's position and Euler angles in Init. It also
 * derives a travel time from the x distance and speed through ECPhysics.LineTime.
 */
using UnityEngine;

/// <summary>
/// 抛物线行动类
/// </summary>
public class ActionParabola : ActionBase
{
    AMSGParabola mActionMsg;
    Vector3 CurrentPos;
    Vector3 CurrentAngle;

    float actionTime;

    public override void Init(ActionMessage _actionMsg)
    {
        base.Init(_actionMsg);
        mActionMsg = (AMSGParabola)_actionMsg;
        CurrentPos = mActionMsg.mTran.position;
        CurrentAngle = mActionMsg.mTran.eulerAngles;
        actionTime = ECPhysics.LineTime(CurrentPos.x, mActionMsg.targetPos.x, mActionMsg.speed);
    }

    public override void ActionBehaviour()
    {
        base.ActionBehaviour();

        // Each frame writes back the position and angles captured in Init.
        mActionMsg.mTran.position = CurrentPos;
        mActionMsg.mTran.eulerAngles = CurrentAngle;
    }
}
