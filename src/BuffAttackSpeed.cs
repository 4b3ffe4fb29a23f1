/*
 * A buff that adjusts a hero's attack speed. On start it stores the computed final speed and calls
 * DamageTools.SpeedBuff with -1, and on end it calls SpeedBuff again with the buff's id.
 */
using UnityEngine;

public class BuffAttackSpeed : BuffBase
{
    public float finalSpeed;
    public override void OnStart()
    {
        base.OnStart();
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(PlayerID);
        if (heroCore != null)
        {
            finalSpeed = DamageTools.AttackSpeed(heroCore, buffData.damageData);
            DamageTools.SpeedBuff(heroCore, -1);
        }
        else
        {
            OnEnd();
        }
    }
    //结束
    public override void OnEnd()
    {
        // base.OnEnd runs first, but Unity defers Destroy(this) to the end of the frame, so the
        // speed call below still runs.
        base.OnEnd();
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(PlayerID);
        if (heroCore != null)
        {
            DamageTools.SpeedBuff(heroCore, buffData.buffInfo.buffId);
        }
    }   
}
