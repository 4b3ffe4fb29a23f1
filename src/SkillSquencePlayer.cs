/*
 * Player variant of the skill queue: big skills also register a skill icon, auto battle fires the
 * big skill through the big_skill channel, and an avatar without a target moves instead of picking
 * a skill.
 */
using UnityEngine;

public class SkillSquencePlayer : SkillSquence
{
    public override void AddSkill(SkillInfo skillInfo)
    {
        base.AddSkill(skillInfo);
        if (skillInfo.skillData.skillType == SkillType.BigSkill)
        {
            HeroCore h = Singleton<PlayerCore>.Instance.FindHero(avatar.id);
            Messenger<AddSkillIconMsg>.Invoke(StageChannel.Get(StageMsg.add_skillIcon), new AddSkillIconMsg(avatar.id, h.heroModel.id));//添加技能图标
        }
    }

    public override bool OnSkillStart()
    {
        HeroCore h = Singleton<PlayerCore>.Instance.FindHero(avatar.id);
        if (h != null && !SingletonUnity<BattleHelper>.Instance.Use(h.id))
        {
            SkillLookAt();
            // Resets the pick interval directly instead of calling the base OnSkillStart.
            this.currentInterval = IntervalTime;

            if (h.SkillEnergy() && Singleton<BattleCore>.Instance.isAuto)
            {
                ShowBigFx();
                Messenger.Invoke(StageChannel.Get(StageMsg.big_skill, avatar.id));
            }

            return true;
        }

        // Returning false makes Squence.DoNext pause the queue.
        return false;

    }

    protected override void DoNext()
    {
        if (avatar.tranTarget == null)
        {
            avatar.DynamicMoveTo();
        }
        else
        {
            base.DoNext();
        }


    }
}
