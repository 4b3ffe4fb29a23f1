/*
 * A buff that applies its damage data once at start and stores a per-hit amount. DoAction changes
 * the hero's attributes and records killedValue from DamageTools.AddShield. Each OnHit adds
 * killedValue to the configured attribute and shows it over the hero's head. Ending runs the empty
 * UnDoAction, then BuffBase's cleanup.
 */
using UnityEngine;

public class BuffBeHitRecoverProperty : BuffBase
{
    public float killedValue;
    public DetectType detectType;
    public AttributeType attributeType;        
    public HeroCore heroCore;
    public override void OnStart()
    {
        base.OnStart();
        DoAction();
    }
    //执行技能
    public override void DoAction()
    {
        heroCore = Singleton<PlayerCore>.Instance.FindHero(PlayerID);
        if (heroCore != null)
        {
            detectType = buffData.buffInfo.detectModel.detectType;
            attributeType = buffData.buffInfo.detectModel.attributeType;
            SoundManager.Instance.Play(buffData.damageData.detectModel.soundId);
            //播放特效
            Singleton<FXmanager>.Instance.Play(buffData.damageData.detectModel.fxModel, heroCore.avatar.tran);

            heroCore.ChangeAttribute(buffData.damageData);
            killedValue = DamageTools.AddShield(heroCore, buffData.damageData);
        }
        else
        {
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
    public override void UnDoAction()
    {
    }

    //被击处理
    public float OnHit()
    {
        if (heroCore != null)
        {
            heroCore.ChangeAttribute(attributeType,killedValue);
            // Shows the floored value, e.g. 12.7 as 12, while the attribute receives the full
            // 12.7.
            Singleton<DamageColor>.Instance.ShowTreatment(heroCore.avatar.HeaderPos(), Mathf.FloorToInt(killedValue).ToString());
        }
        // Returns 0 whether or not a hero was found.
        return 0;
    }
}
