/// <summary>
/// Starts a skill event's script (a ScriptBase prefab named by the effect table) for the caster.
/// </summary>
public class ScriptMediator : SkillTemplateMediator
{
    public ScriptMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase avatar)
    {
        if (avatar == null)
        {
            return false;
        }
        ScriptModel model = new ScriptModel(msg);
        model.avatarId = avatar.id;
        Singleton<ScriptManager>.Instance.Play(model);
        return true;
    }
}
