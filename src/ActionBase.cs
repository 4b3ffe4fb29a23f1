/*
 * Runs per-frame movement actions driven by a message object. Init stores the message, and each
 * subclass casts it to its own message type. ActionUpdate calls ActionBehaviour only while the
 * message's transform is set. ActionBezier advances its own timer and samples a quadratic curve at
 * timer divided by time. ActionLine eases the transform toward a target each frame. Both call the
 * message's OnComplate callback once their end condition is met.
 */
using UnityEngine;

/// <summary>
/// 动作基类
/// </summary>
public class ActionBase
{
    /// <summary>
    /// 信息基类
    /// </summary>
    protected ActionMessage ActionMsg;

    /// <summary>
    /// 动作名称
    /// </summary>
    public string Name;

    public virtual void Init(ActionMessage _actionMsg)
    {
        ActionMsg = _actionMsg;
    }

    public virtual void ActionUpdate()
    {
        if (ActionMsg.mTran != null)
        {
            ActionBehaviour();
        }
    }

    public virtual void ActionBehaviour()
    {

    }

    public virtual void Remove()
    {

    }
}

/// <summary>
/// 限制时间的动作 贝塞尔曲线
/// </summary>
public class ActionBezier : ActionBase
{
    /// <summary>
    /// 实际数据转换
    /// </summary>
    AMSGBezier mActionMsg;

    float timer = 0f;

    public override void Init(ActionMessage _actionMsg)
    {
        base.Init(_actionMsg);
        // The cast throws InvalidCastException if the message passed to Init is not an AMSGBezier.
        mActionMsg = (AMSGBezier)ActionMsg;
    }

    public override void ActionBehaviour()
    {
        base.ActionBehaviour();

        // This uses Unity's Time.deltaTime, while ActionLine reads the cached
        // TimerAction.deltaTime.
        timer += Time.deltaTime;

        // t 表示点P （x,y）
        mActionMsg.mTran.position = ECPhysics.GetQuadraticCoordinater(timer / mActionMsg.time,
            mActionMsg.startPos,
            mActionMsg.middlePos,
            mActionMsg.endPos);
        // Completion is checked after positioning, so on the last frame the curve is sampled at a
        // parameter of at least 1.
        if (timer>= mActionMsg.time)
        {
            mActionMsg.OnComplate();
        }
    }
}

/// <summary>
/// 移动到某位置
/// </summary>
public class ActionLine : ActionBase
{
    AMSGMoveTo mActionMsg;

    public override void Init(ActionMessage _actionMsg)
    {
        base.Init(_actionMsg);
        mActionMsg = (AMSGMoveTo)ActionMsg;
    }
    public override void ActionBehaviour()
    {
        base.ActionBehaviour();

        // The lerp factor is deltaTime times speed, so each frame covers that fraction of the
        // remaining gap. For example, speed 5 at 0.02 s moves 10% of the way. The transform
        // approaches the target without landing on it exactly, which is why completion uses a 0.1
        // distance threshold.
        mActionMsg.mTran.position = Vector3.Lerp(mActionMsg.mTran.position, mActionMsg.targetPos, TimerAction.deltaTime * mActionMsg.speed);

        if (Vector3.Distance(mActionMsg.mTran.position, mActionMsg.targetPos) < 0.1f)
        {
            mActionMsg.OnComplate();
        }
    }
}
