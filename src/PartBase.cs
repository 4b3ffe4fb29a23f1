/*
 * Base part that times visits: OnEnter stamps Time.time, and OnExit adds the elapsed seconds to
 * time and increments counter. For example, entering at 10.0 and leaving at 12.5 adds 2.5.
 */
using UnityEngine;

public class PartBase<T> : game.core.Status<T>, IPart
{
	public int counter;
	public float time;
	private float enterTime = 0;
	public virtual  void OnWait ()
	{
			
	}
	public virtual void OnEnter ()
	{
		enterTime = Time.time;
	}
	public virtual void OnExit ()
	{
		time += Time.time - enterTime;
		counter++;
	}
	public virtual void Clear(){}
	public virtual void Update ()
	{
		UpdateBehaviour ();
	}
}
