/// <summary>
/// 在使用技能的时候被动buff触发: hands the caster's hero, with the event's passive type and trigger,
/// to PassiveSkillManager.
/// </summary>
public class PassiveSkillMeditor : SkillTemplateMediator
{
    public PassiveSkillMeditor()
    {
    }

    public override bool DoAction(string msg, AvatarBase avatar)
    {
        if (avatar == null)
        {
            return false;
        }
        PassiveSkillModel model = new PassiveSkillModel(msg);
        Singleton<PassiveSkillManager>.Instance.DoPassive(avatar.id, model.passiveType, model.onpassiveType);
        return true;
    }
}
