/*
 * Runs a timed sequence of arena-wide multipliers for damage, treatment and shield, read row by
 * row from the CombatBuffModel table. Each row's id acts as a cumulative time. Set schedules
 * DoBuff after that id minus the previous one, and DoBuff applies the row and calls Set for the
 * next. With ids 10 and 30, the first row applies after 10 and the second 20 later. A row whose id
 * is 0 or less schedules nothing, which ends the chain.
 */
using UnityEngine;

public class ArenaBuffCore:Singleton<ArenaBuffCore>
{
	private CombatBuffModel currentBuff;
	private int index = 0;
	private float lastTime = 0;
	private bool isFinished = false;
	
	private float damage = 1;
	private float treatment = 1;
	private float shield = 1;
	
	public ArenaBuffCore(){}
	
	public void Init()
	{
		damage = 1;
		treatment = 1;
		shield = 1;
		index = -1;
		lastTime = 0;
		isFinished = false;
		Set ();
	}
	
	public void Clear()
	{
		damage = 1;
		treatment = 1;
		shield = 1;
		
		index = -1;
		lastTime = 0;
		// Setting isFinished makes any DoBuff still pending on the timer return without touching
		// the multipliers.
		isFinished = true;
		Messenger<bool>.Invoke(StageChannel.Get(StageMsg.open_arena_buff),false);
	}
	
	private void Set()
	{
		if(isFinished) return;
		index ++;//0,表示1开始,这里不能变
		if(index == 1){
			Messenger<bool>.Invoke(StageChannel.Get(StageMsg.open_arena_buff),true);
		}
		
		if(index < CTable<int, CombatBuffModel, CombatBuffList>.list.Count){
			currentBuff = CTable<int, CombatBuffModel, CombatBuffList>.list[index];
			if(currentBuff.id > 0){
				SingletonUnity<TimerAction>.Instance.DoAction(currentBuff.id - lastTime,DoBuff);
			}
			lastTime = currentBuff.id;
		}
	}
	
	private void DoBuff()
	{
		if(isFinished) return;
		damage = currentBuff.damage;
		treatment = currentBuff.treatment;
		shield = currentBuff.shield;
		Set ();
	}
	
	public float Damage(float value)
	{
		// Outside an arena battle the value passes through unchanged.
		if(Singleton<GameStatus>.Instance.Status == PartType.ArenaBattle)
		{
			return damage * value;
		}
		return value;
	}
	
	public float Treatment(float value)
	{
		if(Singleton<GameStatus>.Instance.Status == PartType.ArenaBattle)
		{
			return treatment * value;
		}
		return value;
	}
	
	public float Shield(float value)
	{
		if(Singleton<GameStatus>.Instance.Status == PartType.ArenaBattle)
		{
			return shield * value;
		}
		return value;
	}
}
