/*
 * Skill queue for one avatar that adds a charged big skill on top of the base scheduler. Passives
 * are never queued, a BigSkill is held in controllerSkill and triggered through the avatar's
 * big_skill message channel, and other skills start in cooldown. Clear unsubscribes what AddSkill
 * subscribed.
 */
using UnityEngine;

public class SkillSquence : Squence<SkillInfo>
{
    public AvatarBase avatar;
    public SkillInfo controllerSkill;

    public virtual void AddSkill(SkillInfo skillInfo)
    {
        if (skillInfo.skillData.skillType == SkillType.PassiveSkill)
        {
            return;
        }

        if (skillInfo.skillData.skillType == SkillType.BigSkill)
        {
            controllerSkill     = skillInfo;
            OnReadyControllerSkill();
            Messenger.AddListener(StageChannel.Get(StageMsg.big_skill, avatar.id), DoControllSkill);
        }
        else
        {
            this.AddCooding(skillInfo);
        }
    }

    public void DoControllSkill()
    {
        // Refused when there is no big skill or avatar, or a control buff is on the avatar.
        if (controllerSkill == null || avatar == null || Singleton<BuffManager>.Instance.GetControlBuff(avatar.id))
        {
            return;
        }

        HeroCore h = Singleton<PlayerCore>.Instance.FindHero(avatar.id);
        if (h != null)
        {
            h.ChangeAttribute(AttributeType.Energy, -20000);
            ShowBigFx();
            avatar.SetLayer(LayerString.BigSkill);
            float time = controllerSkill.skillData.bigSkillShowTime;
            // A bigSkillShowTime of 0 falls back to 1.8 seconds.
            if (time == 0)
            {
                time = 1.8f;
            }

            Singleton<ScriptManager>.Instance.Remove(avatar.id);
            SingletonUnity<PauseShow>.Instance.Show(avatar.id, time, h.heroModel.hero_say);

            // BreakDo completes the running skill and starts the big skill immediately.
            BreakDo(controllerSkill);
            SkillLookAt();
        }
    }

    public int GetSkillId()
    {
        if (Current != null)
        {
            int sid = 0;
            // A name that does not parse as an integer yields 0, the same as having no current
            // skill.
            int.TryParse(Current.skillData.name, out sid);
            return sid;
        }
        return 0;
    }

    public override bool OnSkillStart()
    {
        base.OnSkillStart();

        
        SkillLookAt();


        HeroCore h = Singleton<PlayerCore>.Instance.FindHero(avatar.id);
        // When SkillEnergy reports true, the big skill fires as soon as any normal skill starts.
        if (h != null && h.SkillEnergy())
        {
            DoControllSkill();
        }

        return true;
    }

    public override void Clear()
    {
        base.Clear();
        Messenger.RemoveListener(StageChannel.Get(StageMsg.big_skill, avatar.id), DoControllSkill);
    }

    public void ShowBigFx()
    {
        Vector3 pos = avatar.HeaderPos();
        pos.y /= 2f;
        Singleton<FXmanager>.Instance.ShowBigSkill(avatar.tran, avatar.id);
    }

    public void SkillLookAt ()
    {
        avatar.OnSkillLookAt(Current.skillData.directionType);
    }

}
