/*
 * Holds a skill's priority, timing and count data and defines lifecycle hooks for subclasses. The
 * base versions only toggle isFinish, which OnStart clears and OnFinished sets.
 */
using UnityEngine;

public class SkillBase
{
    public string skillid;
    public int Priority;// 优先级
    public float totaltime;// 总时间
    public float startcoolingtime;// 冷却时间
    public float coolingtime;// 冷却时间
    public float startskilltime;// 技能时间
    public float breakTime;
    public SkillType skillType;//技能类型
    public int skillcount;// 技能次数
    public bool buffBreak;
    protected bool isFinish=true;
    public ActionDelegate OnComplete;

    public virtual void OnStart(float time)
    {
        isFinish = false;
        this.buffBreak = false;
    }
    public virtual void OnReset()
    {

    }
    public virtual void Update(float time)
    {

    }
    public virtual void DoAction()
    {

    }
    public virtual void DoNext()
    {

    }
    public virtual void OnFinished()
    {
        isFinish = true;
    }
    /// <summary>
    /// The base version never reports a break.
    /// </summary>
    public virtual bool isBreak() { 
        return false;
    }
}
