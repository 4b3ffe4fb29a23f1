/*
 * Frame-driven timer singleton. Update caches Time.deltaTime in the static deltaTime that other
 * code reads. LateUpdate advances an internal clock by that value and fires actions that are due.
 * DoAction schedules a delegate at the current clock plus a delay. RemoveAction drops the most
 * recently added entry matching a delegate.
 */
using System.Collections.Generic;

/// <summary>
/// 定时器
/// </summary>
public class TimerAction : SingletonUnity<TimerAction>
{
    #region 定时器相关

    /// <summary>
    /// 定时器每帧走的数值
    /// </summary>
    public static float deltaTime;

    /// <summary>
    /// 定时器计数
    /// </summary>
    private float timer;

    /// <summary>
    /// 定时器对象类
    /// </summary>
    public class ActionInfo
    {
        /// <summary>
        /// 结束时间
        /// </summary>
        public float TimeEnd;

        /// <summary>
        /// 使用的委托
        /// </summary>
        public ActionDelegate Action;

        public ActionInfo(float _time, ActionDelegate _action)
        {
            TimeEnd = _time;
            Action = _action;
        }
    }

    /// <summary>
    /// 定时器动作列表
    /// </summary>
    List<ActionInfo> ActionList = new List<ActionInfo>();

    #endregion

    #region Function

    void Update()
    {
        deltaTime = UnityEngine.Time.deltaTime;
    }

    /// <summary>
    /// TimeBehavior 先于TimeHandle 执行
    /// 如果先于TimeHandle 获得的deltaTime就不一样
    /// </summary>
    void LateUpdate()
    {
        TimerBehaviour();
    }

    void SetDeltatime()
    {
        deltaTime = UnityEngine.Time.deltaTime;
    }

    /// <summary>
    /// 定时器动作
    /// </summary>
    void TimerBehaviour()
    {
        if (ActionList.Count > 0)
        {
            // The clock advances only while actions are pending. Because DoAction adds delays to
            // the current clock, the pause does not shift due times.
            timer += deltaTime;
            // Iterating backward lets entries be removed without skipping the next one.
            for (int i = ActionList.Count - 1; i >= 0; i--)
            {
                ActionInfo info = ActionList[i];
                // The comparison is strict. For example, with the clock at 1.0, DoAction(0.5) sets
                // TimeEnd to 1.5, which fires on the first LateUpdate where the clock exceeds 1.5.
                if (info.TimeEnd < timer)
                {
                    if (info.Action != null)
                    {
                        info.Action();
                    }
                    ActionList.Remove(info);
                    // A callback may remove other entries, so the index is clamped to the list's
                    // new size before the loop decrements it.
                    if (i > ActionList.Count)
                    {
                        i = ActionList.Count;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 定时器添加动作
    /// </summary>
    /// <param name="time">时间</param>
    /// <param name="actionHandler">要执行的委托</param>
    public void DoAction(float time, ActionDelegate actionHandler)
    {
        // The due time is absolute on the internal clock, not a countdown.
        ActionList.Add(new ActionInfo(timer + time, actionHandler));
    }

    /// <summary>
    /// 定时器移除动作
    /// </summary>
    /// <param name="actionHandler"></param>
    public void RemoveAction(ActionDelegate actionHandler)
    {
        // Scanning from the end removes only the latest matching entry.
        for (int i = ActionList.Count - 1; i >= 0; i--)
        {
            if (ActionList[i].Action == actionHandler)
            {
                ActionList.RemoveAt(i);
                return;
            }
        }
    }

    #endregion
}
