/*
 * Runtime state for one skill: it plays skillData.eventList in time order through SkillMediator
 * and tracks cooldown. OnStart resets the cursor and loads the first event, each Update fires at
 * most one event once its timeEventPoint has passed since startskilltime, and DoAction advances to
 * the next. OnFinished switches the cooldown from firstCoolingTime to coolingtime.
 */
using UnityEngine;

[System.Serializable]
public class SkillInfo : SkillBase
{
    public SkillDataBase skillData;
    public AvatarBase    Sender; //当前攻击者
    public HeroCore      hero;

    int indexcount = 0;
    float nowTime = 0;

	public int			 skillID;  //技能ID 

    private bool isStart;

    SkillEvent currentEvent = new SkillEvent();

    public int level = 1;
    public bool isLock = true;
	
	public SkillInfo(SkillDataBase data)
	{
        this.skillData = data;      
        
		this.skillid = skillData.name;
        this.Priority = skillData.Priority;
        this.totaltime = skillData.totaltime;
        this.coolingtime = skillData.firstCoolingTime;
        this.skillType = data.skillType;
        this.breakTime = data.breakTime;
        skillcount = 0;
    }

    public override void OnStart (float currentTime)
	{
        base.OnStart(currentTime);
		this.startskilltime = currentTime;

        nowTime = 0;
        indexcount = 0;

        isStart = true;

        DoNext();
    }
	
	public override void OnReset()
	{
        base.OnReset();
        this.coolingtime = skillData.firstCoolingTime;
        this.startskilltime = 0;

        nowTime = 0;
        indexcount = 0;
    }

    public override void Update(float time)
	{
        base.Update(time);

        if (!isStart)
        {
            return;
        }

        nowTime = time;

        // Example: with events at 0.2 and 0.5 and 0.3 elapsed, the first fires now and the second
        // waits for a frame after 0.5. Once indexcount reaches the list count no more events fire.
        if (nowTime - startskilltime > currentEvent.timeEventPoint && indexcount < skillData.eventList.Count)
        {
            indexcount += 1;
            DoAction();
        }
    }
	
	public override void DoAction()
	{
        base.DoAction();
        if (currentEvent.info == null)
        {
            Debug.Log("SkillInfo bug");
        }
        else
        {
                SkillMediator.Instance.DoAction(currentEvent, Sender);

        }
        DoNext();
    }
	
	public override void DoNext()
	{    
        base.DoNext();

        if(( skillData.eventList == null))
        {
            return;
        }

        if (indexcount < skillData.eventList.Count)
        {
            currentEvent =  skillData.eventList[indexcount];
        }
    }
	
	public override void OnFinished()
	{
        base.OnFinished();
        this.coolingtime = skillData.coolingtime;
        skillcount++;
        startskilltime = 0;
        nowTime = 0;
        indexcount = 0;
        isStart = false;
    }
	
	/// <summary>
	/// Stops playback and returns true only while no more than breakTime has elapsed since the
	/// start, which is when Squence.BreakSkillTime interrupts the skill.
	/// </summary>
	public override bool isBreak()
	{
        isStart = false;
        if (nowTime - startskilltime > breakTime)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs only the Detect events, passing hero and level instead of Sender, with no timing.
    /// </summary>
    public void DoInitAction()
    {
        for (int i = 0; i < skillData.eventList.Count; i++)
        {
            if (skillData.eventList[i].eventType == SkillEventType.Detect)
            {
                    SkillMediator.Instance.DoAction(skillData.eventList[i], hero, level);
            }
        }
    }

    /// <summary>
    /// Fires every event at once with Sender, ignoring timeEventPoint.
    /// </summary>
    public void DoAllAction()
    {
        for (int i = 0; i < skillData.eventList.Count; i++)
        {
            SkillMediator.Instance.DoAction(skillData.eventList[i], Sender);
        }
    }
}
