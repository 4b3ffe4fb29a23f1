/*
 * A buff that works out a fixed damage value when it starts and hands it out on hits. DoAction
 * derives attackValue from the hero and the buff's damage data, and OnHit returns that value or 0
 * depending on how the two priorities compare. Ending runs the empty UnDoAction before BuffBase's
 * cleanup.
 */
using UnityEngine;


public class BuffAttachDamage : BuffBase
{
    public float attackValue;
    public DetectType detectType;
    public AttributeType attributeType;        
    public HeroCore heroCore;
    public int priority = -1;
    public override void OnStart()
    {
        base.OnStart();
        DoAction();
    }
    //执行技能
    public override void DoAction()
    {
        heroCore = Singleton<PlayerCore>.Instance.FindHero(PlayerID);
        priority = buffData.buffInfo.priority;
        if (heroCore != null)
        {
            detectType = buffData.buffInfo.detectModel.detectType;
            attributeType = buffData.buffInfo.detectModel.attributeType;
            // Uses Magic by default and Attack for physical detection; that value times powerRatio
            // is subtracted from the formula's result, e.g. 120 - 50 * 0.4 = 100.
            float magic = buffData.damageData.attribute[AttributeType.Magic];
            if (detectType == DetectType.Physic)
            {
                magic = buffData.damageData.attribute[AttributeType.Attack];
            }
            // formula 0 picks DamageTools.AddSubFun; any other value picks PlusMinusFun.
            if (buffData.buffInfo.detectShield.formula == 0)
            {
                attackValue = DamageTools.AddSubFun(heroCore, buffData.damageData) - magic * buffData.damageData.detectModel.powerRatio;
            }
            else
            {
                attackValue = DamageTools.PlusMinusFun(heroCore, buffData.damageData) - magic * buffData.damageData.detectModel.powerRatio;
            }
        }
        else
        {
            // A missing hero ends the buff at once, while still inside Init.
            OnEnd();
            Debug.LogWarning("Buff DoAction function buffData.damageData is null. name is :" + gameObject.name);
        }
    }

    //结束
    public override void OnEnd()
    {        
        UnDoAction();
        base.OnEnd();        
    }
    //反消除技能扰动
    public  override void UnDoAction()
    {
    }

    //被击处理
    public float OnHit(int opponentID,int _priority)
    {
        //优先级相同，或者为0的时候才能被击中，否则可以击中，让level低的矩阵被击去
        if ((priority == 0 && priority == _priority) || (priority != 0 && _priority > 0))
        {
            // Reached when both priorities are 0, or when own priority is non-zero and incoming is
            // positive: own 0 with incoming 3 gives 0, own 2 with incoming 1 gives attackValue,
            // own 2 with incoming 0 or -1 gives 0.
            return attackValue;
        }
        return 0;
    }
}
