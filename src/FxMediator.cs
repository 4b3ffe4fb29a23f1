/// <summary>
/// Plays a skill event's effect on the caster: a Bone effect follows the caster (or its bone), a
/// Scene effect stands where the caster is.
/// </summary>
public class FxMediator : SkillTemplateMediator
{
    public FxMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase avatar)
    {
        FxModel model = new FxModel(msg);
        if (avatar == null || model.id == 0)
        {
            return false;
        }
        FXBase fx = null;
        if (model.fxType == FxType.Scene)
        {
            fx = Singleton<FXmanager>.Instance.Play(model, avatar.tran.position + avatar.tran.rotation * model.offset);
        }
        else
        {
            fx = Singleton<FXmanager>.Instance.Play(model, avatar.tran);
        }
        if (fx == null)
        {
            return false;
        }
        // Tagged with the caster so the big-skill show can pause and re-layer it.
        fx.avatarid = avatar.id;
        fx.SetLayer(avatar.mlayer);
        if (SingletonUnity<PauseShow>.Instance != null)
        {
            SingletonUnity<PauseShow>.Instance.IsBigFx(fx);
        }
        return true;
    }
}
