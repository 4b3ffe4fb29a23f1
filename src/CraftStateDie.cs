using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Death of a craft fighter: plays the death animation and sound and takes off, from every fighter
/// still alive on either side, the skill buffs that this fighter caused. A craft fighter does not
/// come back, so there is no respawn countdown.
/// </summary>
public class CraftStateDie : LiveStateDie
{
    private bool animatorPlaying;

    public CraftStateDie(GameObject pGo)
        : base(pGo)
    {
    }

    public override void enter()
    {
        if (_gameObject.animation != null)
        {
            _gameObject.animation.Stop();
            _gameObject.animation.CrossFade("Dead");
        }
        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetBool(ActionUtil.ACTION_DIE, true);
        }

        VoStatusControll statusCtrl = _gameObject.GetComponent<VoStatusControll>();
        string dieSound = statusCtrl.heroModel.die_sound;
        if (dieSound != null && dieSound.Length > 0)
        {
            SoundManager.Instance.PlayRaw(dieSound);
        }
        OrcSkillManager.dieEffect(statusCtrl.raceType);

        animatorPlaying = false;
        removeCausedBuffs(OrcFindTargetManager.getLivingObjs(0), statusCtrl.uuid);
        removeCausedBuffs(OrcFindTargetManager.getLivingObjs(1), statusCtrl.uuid);
    }

    /// <summary>
    /// A slow debuff (type 1) that ends gives the fighter back its animator speed.
    /// </summary>
    private void removeCausedBuffs(HashSet<GameObject> objs, int uuId)
    {
        if (objs == null)
        {
            return;
        }
        foreach (GameObject obj in objs)
        {
            if (obj == null)
            {
                continue;
            }
            VoStatusControll voStatus = obj.GetComponent<VoStatusControll>();
            if (voStatus == null || voStatus.voState is LiveStateDie)
            {
                continue;
            }
            List<Buff4Skill> buffSkillList = voStatus.buffSkillList;
            for (int index = buffSkillList.Count - 1; index >= 0; index--)
            {
                if (buffSkillList[index].causer_uuid == uuId)
                {
                    Buff4Skill tmp = buffSkillList[index];
                    buffSkillList.RemoveAt(index);
                    if (tmp.type == 1)
                    {
                        Animator animator = obj.GetComponent<Animator>();
                        if (animator != null)
                        {
                            animator.speed = 1 / voStatus.getSkillCdRate();
                        }
                    }
                }
            }
        }
    }

    public override void update(float dt)
    {
        Animator animator = _gameObject.GetComponent<Animator>();
        if (animator == null)
        {
            return;
        }
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        if (!animatorPlaying && info.IsName("Base Layer." + ActionUtil.ACTION_DIE))
        {
            animatorPlaying = true;
        }
    }

    public override void exit()
    {
    }
}
