/*
 * Hands out stored damage data to callers whose priority matches, and ends the buff once its use
 * count, set from the buff interval, runs out.
 */
using UnityEngine;

public class BuffChangeAttack : BuffBase
{
    public int priority;
    public int current_level;
    public DetectModel detectModel;
    public DamageData damageData;
    public int count = 1;

    public BuffChangeAttack()
    {
        
    }
    public override void OnStart()
    {

        base.OnStart();
        count = (int)buffData.buffInfo.interval;
        damageData = buffData.damageData;
    }
    public DamageData NewDamage(int _priority)
    {
        if(_priority != priority)
        {
            return null;
        }
        // With count 1, the first matching call drops it to 0, ends the buff and still returns the
        // data.
        count--;
        if(count <= 0)
        {
            OnEnd();
        }
        return damageData;
    }
    public override void UnDoAction() { 

    }

    public override void OnEnd()
    {
        base.OnEnd();
    }
    
}
