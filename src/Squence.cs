/*
 * Priority scheduler that picks one skill at a time for an owner and moves skills between a ready
 * list and a cooldown list. Update, called every frame, counts down the pick interval and, while
 * the state is Run, advances the internal clock, returns finished cooldowns to the ready list,
 * picks the next skill when the interval has expired and nothing runs, and drives the current
 * skill until its totaltime is up. Completed skills go back to cooldown, or straight to the ready
 * list when their cooldown is 0; big skills are handed to OnReadyControllerSkill.
 */
using UnityEngine;
using System.Collections.Generic;

public class Squence<T>:ISquence where T:SkillBase
{
    protected bool isSkill = false;
    /// <summary>
    /// Internal clock in seconds, advanced only in the Run state; all start and cooldown times are
    /// measured against it.
    /// </summary>
    private float time = 0;
    public T Current;
	
	private SquenceType State = SquenceType.Pause;
    public ActionDelegate searchEnemyHandle;
	
	private List<T>	quenceList  = new List<T>();
    private List<T> coolingList = new List<T>();

    protected float currentInterval = 2.0f;
    public float	IntervalTime    = 2.0f;
	
	private int priorityLimit = 10;
	
	public Squence()
	{
		State = SquenceType.Pause;
		// A random first delay of 0 to 0.5 seconds keeps queues created together from picking on
		// the same frame.
		currentInterval = UnityEngine.Random.value * 0.5f;
	}
	
	public int PriorityLimit
	{
		get 
		{
			return priorityLimit;
		}
		set 
		{
			priorityLimit = value;
		}
	}
	
    public void SetInterval(float _time)
    {
        IntervalTime = _time;
        // Zeroing the countdown lets the next pick happen on the next running frame, unlike
        // UpdateInterval.
        currentInterval = 0;
    }

    public void UpdateInterval(float _time)
    {
        IntervalTime = _time;
    }

    /// <summary>
    /// Requires Current to be set.
    /// </summary>
    public void BreakSkillTime()
    {
        if (Current.isBreak())
        {
            BreakSkill();
        }
    }

    public void BreakSkill()
    {
        if (Current != null)
        {
            OnComplete();
        }
    }

    public void BreakDo(T skillInfo)
    {
        BreakSkill();
        Current = skillInfo;
        SearchEnemy();
        Current.OnStart(time);
        // A negative interval means no waiting once the forced skill completes.
        currentInterval = -1.0f;
    }

    public void SearchEnemy()
    {
        if (searchEnemyHandle != null)
        {
            searchEnemyHandle();
        }
    }
	
    public virtual void Update()
    {
        // The countdown runs even while paused or stopped, so a resumed queue may pick
        // immediately.
        currentInterval -= Time.deltaTime;

        if (State == SquenceType.Run)
        {
            time += Time.deltaTime;
            
            CoodingUpdate();
            
            if (currentInterval < 0 && Current == null)
            {
                DoNext();
            }

            if (Current != null)
            {
                Behavior();
            }
        }
    }
	
	protected virtual void Behavior ()
	{
        // Example: started at 4.0 with totaltime 1.5, the skill completes on the first frame where
        // the clock passes 5.5.
        if (time > Current.totaltime + Current.startskilltime)
        {
            OnComplete();
        }
        else
        {
            Current.Update(time);
        }
    }
	
	public virtual void OnComplete()
	{
        Current.OnFinished();
        Remove(Current);

        if (Current.skillType != SkillType.BigSkill)
        {
            if (Current.coolingtime > 0)
            {
                AddCooding(Current);
            }
            else
            {
                Add(Current);
                Sort();
            }
        }
        else
        {
            OnReadyControllerSkill();


        }
        Current = null;

    }

    public virtual void OnReadyControllerSkill() { }
	
	public virtual void Run()
	{
		State = SquenceType.Run;
	}
	
	public virtual void Pause()
	{
		State = SquenceType.Pause;
	}
	
	public virtual void Stop()
	{
		Pause();
		State = SquenceType.Stop;
	}

    public virtual void OnChangeSkill(T newSkill,string oldid)
    {
        for (int i = 0; i < coolingList.Count; i++)
        {
            if (coolingList[i].skillid == oldid)
            {
                coolingList[i] = newSkill;
            }
        }
    }

    protected virtual void AddCooding(T coolobj)
    {
        if (!coolingList.Contains(coolobj))
        {
            coolobj.startcoolingtime = time;
            
            coolingList.Add(coolobj);

        }
        else
        {
            Debug.LogError("Add Cooding Error data : " + coolobj.skillid);
        }
    }

    protected void CoodingUpdate()
    {
        if (coolingList.Count > 0)
        {
            for (int i = coolingList.Count - 1; i >= 0;i-- )
            {
                // Example: a cooldown of 3 started at 4.0 returns the skill once the clock passes
                // 7.0; iterating backwards keeps removals from skipping entries.
                if (time - coolingList[i].startcoolingtime > coolingList[i].coolingtime)
                {
                    T skill = coolingList[i];
                    coolingList.Remove(skill);
                    this.Add(skill);
                }
            }
        }
    }

    public void Reset()
    {
        if (Current != null)
        {
            Current.OnFinished();

            if (Current.skillType != SkillType.BigSkill)
            {
                Remove(Current);
                AddCooding(Current);
            }
            
            Current = null;
        }

        if (coolingList.Count > 0)
        {
            Stop();

            for (int i = coolingList.Count - 1; i >= 0;i-- )
            {
                coolingList[i].OnReset();
            }
        }
    }


    public virtual void Add(T squence)
    {
		quenceList.Add(squence);
        Sort();
        // The first element after sorting, the highest priority, gets this queue's OnComplete as
        // its callback.
        quenceList[0].OnComplete = OnComplete;
	}
	
	protected virtual void Remove(T squence)
	{
         if (quenceList.Contains(squence))
		    quenceList.Remove(squence);
	}
	
	protected virtual void RemoveAt(int i)
	{
        if (quenceList.Count > i)
		    quenceList.RemoveAt(i);
	}
	
	protected virtual void Sort()
	{
        if(quenceList.Count < 2)
        {
            return;
        }
        quenceList.Sort(( small,  big) =>
        {
            // Descending order by Priority: 1, 5, 3 become 5, 3, 1.
            return big.Priority.CompareTo(small.Priority);
        });

    }
	
	protected virtual void DoAction()
	{
		Current.DoAction ();
	}
	
	protected virtual void DoNext()
	{
        if (quenceList.Count > 0)
        {
            for (int i = 0; i < quenceList.Count;i++)
            {
                // The first ready skill with Priority at or below PriorityLimit (10 by default) is
                // chosen; it stays in the ready list until OnComplete removes it.
                if (quenceList[i].Priority <= this.PriorityLimit)
                {
                    Current = quenceList[i];
                    SearchEnemy();
                    if (OnSkillStart())
                    {
                        Current.OnStart(time);
                    }
                    else
                    {
                        Pause();
                    }
                    break;
                }
            }
        }
	}
	
	public virtual bool OnSkillStart()
	{
        currentInterval = IntervalTime;
        Debug.Log(Time.deltaTime + "       current interval:" + currentInterval);
        return true;
	}
	

    public virtual void Clear()
    {
    }

    
}
