/*
 * On start, reads skill data from the scene object named TSkill and builds a one-skill sequence
 * for this avatar. It then goes straight into updating that sequence every frame, with no enemy
 * search handle set and none of InitView's setup.
 */
using UnityEngine;

public class TAvatarBase : AvatarBase
{
    public TSkill tSkill;
    public override void OnBaseStart()
    {
        GameObject skillObj = GameObject.Find("TSkill");
        tSkill = skillObj.GetComponent<TSkill>();
        SkillInfo skillInfo = new SkillInfo(tSkill.skilldata);
        skillInfo.Sender = this;
        squence = new SkillSquence ();
        squence.avatar = this;
        squence.Add(skillInfo);
        OnSkill();
    }

    //技能
    protected virtual void OnSkill()
    {
        BindUpdate(SkillUpdate);
    }
    //技能中
    protected virtual void SkillUpdate()
    {
        squence.Update();
    }
}
