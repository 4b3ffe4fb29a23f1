/// <summary>
/// Base of the skill event mediators that SkillMediator keeps one of per SkillEventType. Each parses
/// its event's text and acts for the casting avatar; DoAction with a hero and a level applies an
/// event outside battle (the passive skills at init). The base does nothing and returns false.
/// </summary>
public class SkillTemplateMediator : ISkill
{
    public SkillTemplateMediator()
    {
    }

    /// <summary>
    /// 执行操作
    /// </summary>
    /// <param name="msg">事件的参数文本</param>
    /// <param name="avatar">技能发出者</param>
    public virtual bool DoAction(string msg, AvatarBase avatar)
    {
        return false;
    }

    /// <summary>
    /// 对英雄数据执行（不在战斗中）
    /// </summary>
    public virtual bool DoAction(string msg, HeroCore hero, int skillLevel)
    {
        return false;
    }
}
