using UnityEngine;

/// <summary>
/// 行动移动信息类
/// </summary>
public class AMSGMoveTo : ActionMessage
{
    /// <summary>
    /// 移动目标
    /// </summary>
    public Vector3 targetPos;

    /// <summary>
    /// 速度
    /// </summary>
    public float speed;
}

/// <summary>
/// Holds a transform to follow.
/// </summary>
public class AMSGFollow : ActionMessage
{
    /// <summary>
    /// 移动目标
    /// </summary>
    public Transform targetTran;
}

/// <summary>
/// 贝塞尔曲线行动类
/// </summary>
public class AMSGBezier : ActionMessage
{
    /// <summary>
    /// 开始节点
    /// </summary>
    public Vector3 startPos;

    /// <summary>
    /// 中间节点
    /// </summary>
    public Vector3 middlePos;

    /// <summary>
    /// 结束节点
    /// </summary>
    public Vector3 endPos;

    /// <summary>
    /// 限制时间
    /// </summary>
    public float time;

    /// <summary>
    /// OnComplate is the callback ActionBezier invokes once the elapsed time reaches time.
    /// </summary>
    public AMSGBezier(Transform _tran, Vector3 _startPos, Vector3 _middlePos, Vector3 _endPos, float _time, ActionDelegate _action)
    {
        mTran = _tran;
        startPos = _startPos;
        middlePos = _middlePos;
        endPos = _endPos;
        time = _time;
        OnComplate = _action;
    }
}

/// <summary>
/// 抛物线运动信息类
/// </summary>
public class AMSGParabola : ActionMessage
{
    /// <summary>
    /// 速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 高度最高点
    /// </summary>
    public float height;

    public Vector3 targetPos;
}
