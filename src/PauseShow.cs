/*
 * Freezes a battle for a big-skill show and restores it when a timer ends. Show records the caster
 * and raises its avatar to the BigSkill layer. It then pauses effects and other heroes, starts the
 * timer, signals a stage pause and saturates the camera. Update counts down and calls CloseShow,
 * which undoes each of those steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PauseShow:SingletonUnity<PauseShow>
{

    private float time;
    /// <summary>
    /// Holds the latest caster's id, or -1 when no show is running. ChangeLayer reads it, so it
    /// must be set first.
    /// </summary>
    private int current_Show_id = -1;
    /// <summary>
    /// Casters since the last CloseShow. Another Show before the timer ends adds to this list, so
    /// earlier casters stay unfrozen.
    /// </summary>
    private List<int> bigSkillHero = new List<int>();
    void Update()
    {
        if (time <= 0)
            return;
        time -= Time.deltaTime;
        // The show ends on the first frame the timer reaches zero or below; a _time of zero or less
        // never reaches CloseShow.
        if (time <= 0)
        {
            CloseShow();
            
        }

    }
    public void Show(int id, float _time,string _bigShow)
    {
        CameraObject.Instance.OnBigSkill();//普拍施法镜头远点的设置
        // Added before ChangeLayer and StopAnimator, so both of them leave the caster out.
        bigSkillHero.Add(id);
        current_Show_id = id;
        this.ChangeLayer();
        StopAnimator(id);
        // Replaces any remaining time rather than adding to it. With 2 seconds left, Show(..., 3,
        // ...) ends 3 seconds later.
        time = _time;
        Messenger.Invoke(StageChannel.Get(StageMsg.pause_time));
        CameraRender.Instance.SetSaturation();
        // _bigShow must not be null. Blank text skips localisation, and Play receives an empty
        // string.
        _bigShow = _bigShow.Trim();
        if (_bigShow.Length > 0)
        {
            _bigShow = Locallanguage.Get(_bigShow);
        }

        BigSkillTalk.Instance.Play(_bigShow);
    }
    private void CloseShow()
    {
        // Must run before Clear, because ResetLayer walks bigSkillHero.
        ResetLayer();
        current_Show_id = -1;
        bigSkillHero.Clear();
        if(CameraObject.Instance!=null)
        CameraObject.Instance.OnFinishBigSkill();//动作完成后镜头的设置；
        RunAnimator();
        FXmanager.Instance.Run();
        Messenger.Invoke(StageChannel.Get(StageMsg.resume_time));
        CameraRender.Instance.CloseRender();

        if(BigSkillTalk.Instance!=null)
        SingletonUnity<BigSkillTalk>.Instance.EndShow();
    }


    private void ChangeLayer()
    {
        AvatarBase avatar = PlayerCore.Instance.Find(current_Show_id);
        if (avatar != null)
        {
            avatar.SetLayer(LayerString.BigSkill);
        }
        FXmanager.Instance.Stop(bigSkillHero);//暂停所有技能特效
    }
    public void ResetLayer()
    {
        for (int i = 0; i < bigSkillHero.Count; i++)
        {
            AvatarBase avatar = PlayerCore.Instance.Find(bigSkillHero[i]);
            if (avatar != null)
            {
                avatar.SetLayer(LayerString.Default);
                FXmanager.Instance.Setlayer(avatar.id, LayerString.Default);
            }
        }
    }

    /// <summary>
    /// Raises an effect to the BigSkill layer only when its avatarid belongs to a current caster.
    /// </summary>
    public void IsBigFx(FXBase fxbase)
    {
        for (int i = 0; i < bigSkillHero.Count; i++)
        {
            if (bigSkillHero[i] == fxbase.avatarid)
            {
                fxbase.SetLayer(LayerString.BigSkill);
            }
        }
    }
    public void StopAnimator(int id)
    {
        List<HeroCore> heroList = new List<HeroCore>(PlayerCore.Instance.heroDic.Values);
        for (int i = 0; i < heroList.Count; i++)
        {
            // Heroes without an avatar are skipped. A caster with isLockAnimation set is left as
            // it is.
            if (!bigSkillHero.Contains(heroList[i].id))
            {
                if (heroList[i].avatar != null)
                {
                    heroList[i].avatar.animator.speed = 0;
                    heroList[i].avatar.squence.Stop();
                }
            }
            else
            {
                if (heroList[i].avatar != null)
                {
                    //查看是否锁定动作，老怪物收到动画暂停的影响
                    if (!heroList[i].avatar.isLockAnimation)
                    {
                        heroList[i].avatar.animator.speed = 1;
                        heroList[i].avatar.squence.Run();
                    }
                }

            }
            
        }
    }

    public void RunAnimator()
    {
        List<HeroCore> heroList = new List<HeroCore>(PlayerCore.Instance.heroDic.Values);
        for (int i = 0; i < heroList.Count; i++)
        {
            if (heroList[i].avatar != null)
            {
                //查看是否锁定动作，老怪物收到动画暂停的影响
                if (!heroList[i].avatar.isLockAnimation)
                {
                    // A Stun or Change buff calls OnFrozen instead of resuming the sequence, but
                    // the animator speed still returns to 1.
                    if (!BuffManager.Instance.IsExsitBuff(heroList[i].id, BuffType.Stun, BuffType.Change))
                    {
                        heroList[i].avatar.squence.Run();
                    }
                    else
                    {
                        heroList[i].avatar.OnFrozen();
                    }
                    heroList[i].avatar.animator.speed = 1;
                }
            }
        }
    }
}
