using UnityEngine;

/// <summary>
/// 如果检测到目标，就生成子弹打一下目标，不需要子弹飞过去: when the search found targets, the
/// effect is played on each of them and the detection applied at once, with no projectile flight.
/// Returns false when nothing was found or there is no current skill step.
/// </summary>
public class IfDetectionMediator : SkillTemplateMediator
{
    public IfDetectionMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase _avatar)
    {
        IfDetectModel model = new IfDetectModel(msg);
        if (_avatar == null || _avatar.SearchList.Count <= 0)
        {
            return false;
        }
        HeroCore caster = Singleton<PlayerCore>.Instance.FindHero(_avatar.id);
        if (caster == null || _avatar.squence == null || _avatar.squence.Current == null)
        {
            return false;
        }
        model.detectModel.skillLevel = _avatar.squence.Current.level;
        int total = _avatar.SearchList.Count;
        if (model.count > 0 && model.count < total)
        {
            total = model.count;
        }
        for (int i = 0; i < total; i++)
        {
            HeroCore target = Singleton<PlayerCore>.Instance.FindHero(_avatar.SearchList[i]);
            if (target == null || target.avatar == null)
            {
                continue;
            }
            FXBase fx = Singleton<FXmanager>.Instance.Play(model.fxModel, target.avatar.tran);
            if (fx != null)
            {
                fx.avatarid = _avatar.id;
                fx.SetLayer(_avatar.mlayer);
            }
            DamageData damageData = new DamageData();
            damageData.SetData(caster, model.detectModel, _avatar.id, _avatar.SearchList.Count);
            target.ChangeAttribute(damageData);
            SoundManager.Instance.Play(model.detectModel.soundId);
        }
        return true;
    }
}
