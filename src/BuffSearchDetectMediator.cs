/// <summary>
/// Applies a buff that also carries a search model and an end detect model to each hero in the
/// avatar's SearchList, returning false only when that list is empty. Every record holds three
/// DamageData built from the target hero's stats: the buff's detectModel, the end detect and the
/// shield. Hits go to BuffManager.AddBuff; a missed series-1 buff sets buffBreak on the current
/// sequence entry, which this class itself never checks.
/// </summary>
public class BuffSearchDetectMediator : SkillTemplateMediator
{
    private BuffSearchDetectModel info;

    public BuffSearchDetectMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase _avatar)
    {
        this.info = new BuffSearchDetectModel(msg);
        if (_avatar.SearchList.Count > 0)
        {
            for (int i = 0; i < _avatar.SearchList.Count; i++)
            {
                HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(_avatar.SearchList[i]);
                if (heroCore != null)
                {
                    // ClearControl 1 removes the target's control buffs before the hit test, so
                    // they are gone even when the new buff misses.
                    if (this.info.buff.ClearControl == 1)
                    {
                        Singleton<BuffManager>.Instance.ClearControllBuff(_avatar.SearchList[i]);
                    }
                    BuffData data = new BuffData();
                    data.buffInfo = this.info.buff;
                    DamageData damageData = new DamageData();
                    damageData.SetData(heroCore, this.info.buff.detectModel, _avatar.id, 0);
                    data.damageData = damageData;
                    data.searchModel = this.info.search;
                    DamageData damageDataEnd = new DamageData();
                    damageDataEnd.SetData(heroCore, this.info.detect, _avatar.id, 0);
                    data.damageDataEnd = damageDataEnd;
                    DamageData damageShield = new DamageData();
                    damageShield.SetData(heroCore, this.info.buff.detectShield, _avatar.id, 0);
                    data.damageShield = damageShield;
                    if (DamageTools.IsHitBuff(this.info.buff, _avatar.id, heroCore.id, data.damageData.detectModel.skillLevel))
                    {
                        SoundManager.Instance.Play(this.info.buff.soundId);
                        Singleton<BuffManager>.Instance.AddBuff(_avatar.SearchList[i], data);
                    }
                    else if (this.info.buff.series == 1 && _avatar.squence.Current != null)
                    {
                        _avatar.squence.Current.buffBreak = true;
                    }
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }
}
