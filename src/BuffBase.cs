/*
 * A timed effect component on a hero. Init copies the buff data, starts its effect, adds the
 * immunity and calls OnStart, and each frame counts buffTime down while bStart is set. OnEnd stops
 * the timer, removes the effect and the BuffManager entry, and announces removal on the player's
 * remove_buff channel. It then applies any end damage to targets found around the buff, removes
 * the immunity and destroys the component. Subclasses supply OnStart, DoAction and UnDoAction.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffBase : GameBase
{
    /// <summary>
    /// Instance id passed to Init and used for BuffManager.Remove; the removal message carries
    /// buffInfo.buffId instead.
    /// </summary>
    public int buffID;                 //BUFF ID
    public int PlayerID;//玩家ID
    public float buffTime;
    protected float IntervalTime;//间隔时间
    public BuffData buffData = new BuffData();
    public bool bStart = false;
    public FXBase Fxbase;
    public Transform tran;

    //初始化
    public virtual void Init(int id, int playid, BuffData _buffData)
    {
        tran = transform;
        bStart=true;
        buffID = id;
        PlayerID = playid;
        buffData = _buffData;
        buffTime = buffData.buffInfo.totalTime;
        // totalTime minus interval, e.g. 10 - 2 = 8.
        IntervalTime = buffTime - buffData.buffInfo.interval;
        //播放特效
        Fxbase = Singleton<FXmanager>.Instance.Play(buffData.buffInfo.fxModel, tran);
        if (Fxbase != null)
        {
            // Zeroes the effect's world rotation so it does not start turned with the holder.
            Fxbase.tran.eulerAngles = Vector3.zero;
        }
        Singleton<ImmunityManager>.Instance.Add(PlayerID, buffData.buffInfo.immunityId);//添加免疫

        // OnStart runs last, after the immunity is in place, so a subclass that ends itself there
        // still gets the full OnEnd cleanup.
        OnStart();
    }
    //开始
    public virtual void OnStart()
    {

    }
    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
        if (bStart)
        {
            BuffBehaviour();
        }
    }
    //buff计时，时间到则结束
    protected virtual void BuffBehaviour()
    {
        buffTime -= Time.deltaTime;
        // OnEnd clears bStart, so this fires once even though buffTime stays below zero.
        if (buffTime < 0)
        {
            OnEnd();
        }
    }

    //是否可能重新设置时间
    public virtual void ReTime()
    {
        // Only the remaining time restarts; effects, immunity and IntervalTime are untouched.
        buffTime = buffData.buffInfo.totalTime;
    }
    //结束
    public virtual void OnEnd()
    {
        // Cleared first so that BuffBehaviour stops calling OnEnd.
        bStart = false;
        if (buffData.buffInfo.interval == 0)
        {
            // With no interval, the sign of the detect value in buffData.buffInfo is flipped, e.g.
            // 5 becomes -5.
            buffData.buffInfo.detectModel.value *= -1;
        }
        if (Fxbase != null)
        {
            Fxbase.RemoveFx();
        }
        Singleton<BuffManager>.Instance.Remove(buffID);
        RemoveBuffMsg msg;
        msg = new RemoveBuffMsg ();
        msg.buffid = buffData.buffInfo.buffId;
        msg.playerid = PlayerID;
        // Listeners on this player's remove_buff channel receive the buff type id and the player
        // id.
        Messenger<RemoveBuffMsg>.Invoke(StageChannel.Get(StageMsg.remove_buff, PlayerID), msg);
        //结束是否有伤害
        if (buffData.damageDataEnd != null)
        {
            //进行搜索接口
            SearchMediator searchMediator = (SearchMediator)Singleton<SkillMediator>.Instance.GetMediator(SkillEventType.Search);
            // The end-damage search is centred on this buff's position, so it is skipped without a
            // transform.
            if (tran != null)
            {
                //进行搜索
                List<int> detectList =searchMediator.GetDetectList(PlayerID,tran.position,AvatarType.PLAYER,buffData.searchModel);
                //效果接口
                DetectionMediator detectionMediator = (DetectionMediator)Singleton<SkillMediator>.Instance.GetMediator(SkillEventType.Detect);
                //对检测到的对象进行效果
                detectionMediator.DoAction(buffData.damageDataEnd, detectList);

                //播放结束特效
                if (buffData.buffInfo.endFxModel.id != 0)
                {
                    // Runs only for a non-zero endFxModel id, and plays on the hero's avatar
                    // rather than on this buff.
                    AvatarBase heroAvatar =Singleton<PlayerCore>.Instance.Find(PlayerID);
                    if (heroAvatar != null)
                    {
                        Singleton<FXmanager>.Instance.Play(buffData.buffInfo.endFxModel, heroAvatar.tran);
                    }
                }
            }
        }
        Singleton<ImmunityManager>.Instance.Remove(PlayerID, buffData.buffInfo.immunityId);//移除免疫
        // Destroys only this component, not its GameObject, and Unity carries it out after the
        // current frame's update.
        Destroy(this);
    }

    //执行buff效果
    public virtual void DoAction()
    {
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(PlayerID);
        if (heroCore != null)
        {
            if (buffData.damageData != null)
            {
                // The sound and effect play on the hero's avatar, which must exist here.
                SoundManager.Instance.Play(buffData.damageData.detectModel.soundId);
                //播放特效
                Singleton<FXmanager>.Instance.Play(buffData.damageData.detectModel.fxModel, heroCore.avatar.tran);

                // Help damage goes through DamageTools.HelpChangeAtrribute; any other damage goes
                // straight to the hero's ChangeAttribute.
                if (buffData.damageData.isHelp) {
                    DamageTools.HelpChangeAtrribute (heroCore, buffData.damageData);
                } else {
                    heroCore.ChangeAttribute(buffData.damageData);
                }
            }
            else
            {
                Debug.LogWarning("Buff DoAction function buffData.damageData is null. name is :" + gameObject.name);
            }
        }
    }
    //反消除技能扰动
    public virtual void UnDoAction()
    {
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(PlayerID);
        if (heroCore != null)
        {
            if (buffData.damageData != null)
            {
                Debug.Log("*************:" + buffData.damageData.detectModel.attributeType.ToString ());
                // Applies recoverValue to the buffed hero and, with recoveryState 1, the opposite
                // amount to the sending hero, e.g. +30 here and -30 there.
                heroCore.ChangeAttribute(buffData.damageData.detectModel.attributeType, buffData.damageData.recoverValue);
                //如果反馈给负面的Buff英雄
                if (buffData.buffInfo.recoveryState == 1)
                {
                    HeroCore targetHero = Singleton<PlayerCore>.Instance.FindHero(buffData.damageData.sendHeroId);
                    if (targetHero != null)
                    {
                        targetHero.ChangeAttribute(buffData.damageData.detectModel.attributeType, -buffData.damageData.recoverValue);
                    }
                }
                // Forces the timer negative so the next BuffBehaviour ends the buff, if it is
                // still running.
                buffTime = -1;
            }
            else
            {
                Debug.LogError("Buff UnDoAction function buffData.damageData is null. name is :" + gameObject.name);
            }
        }
    }
}
