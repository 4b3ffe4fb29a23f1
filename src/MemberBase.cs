/*
 * Shows one hero or monster card on the secret-realm formation screen and toggles it in or out of
 * the formation through the server. ChangeData loads the unit's data (a cloned hero, or a monster
 * found by template and number) and creates the hero box once for reuse. A click passes local
 * checks, registers a one-shot listener and sends the formation request; the reply sets the
 * selection. UpdateStatus reads the selection and saved HP and anger back from the formation core.
 * ChangeData must run first, since every other method uses the data and box it sets.
 */
using UnityEngine;
using game.module.secret;

public class MemberBase : MonoBehaviour
{
    protected int _HeroId;         // 武将ID
    protected HeroGridType _HeroGridType; // 武将类型
    protected int _NpcNum;             // 怪物编号
    protected bool _IsSelected;    // 是否被选中
    protected bool _IsDead;

    public UISprite Spr_Selected;  // 选择标志

    protected HeroBox _HeroBox;     // 武将形象
    protected HeroCore _HeroCore;   // 武将数据
    protected SecretHero _SecretHero;    // 秘境武将
    /// <summary>
    /// 武将ID 怪物模板ID
    /// </summary>
    public int HeroId
    {
        get { return _HeroId; }
    }

    /// <summary>
    /// 怪物编号
    /// </summary>
    public int NpcNum
    {
        get { return _NpcNum; }
    }

    public virtual void ChangeData(int heroId, HeroGridType heroGridType, int npcNum = 0)
    {
        _HeroId = heroId;
        _HeroGridType = heroGridType;
        if (_HeroGridType == HeroGridType.Hero)
        {
            _HeroCore = Singleton<PlayerCore>.Instance.CloneHero(heroId);     // 设置武将数据
        }
        else
        {
            _HeroCore = Singleton<PlayerCore>.Instance.FindMonster(heroId, npcNum);       // 设置怪物数据
        }
        // The npc number is stored on the data, because monsters are later keyed by it in status
        // lookups and reply matching.
        _HeroCore.npcIndex = npcNum;
        if (_HeroBox == null)
        {
            _HeroBox = Singleton<HudManager>.Instance.CreateHeroBox(transform, Vector3.zero, false);       // 实例化武将
        }
        _HeroBox.ChangeData(_HeroCore, _HeroGridType);
        _HeroBox.SetShow(true, true, true, true);
        _HeroBox.OnClickHandler = OnClickHandler;
    }

    protected virtual void OnClickHandler(HeroBox heroBox)
    {
        // Dead units and a blocked formation core ignore clicks. The five-member limit and the
        // hero-full check only refuse additions: a card whose marker is active can still be sent
        // to leave.
        if (_IsDead)
        {
            return;
        }
        if (!Singleton<SecretFormationCore>.Instance.CanClick)
        {
            return;
        }
        if (Singleton<SecretFormationCore>.Instance.GetFormationCount >= 5 && !Spr_Selected.gameObject.activeSelf)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_base20"));
            return;
        }
        if (Singleton<SecretFormationCore>.Instance.GetHeroFull(HeroGridType.Hero) && _HeroGridType == HeroGridType.Hero && !Spr_Selected.gameObject.activeSelf)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_base19"));
            return;
        }
        // Every member listens on this same channel, so the reply handler filters by id.
        Messenger<S2CSecretFormation>.AddListener(SecretMapChannel.Get("SecretFormation"), OnSecretFormationHandler);
        int _hp = Singleton<SecretFormationCore>.Instance.GetHpRatio(_HeroCore);
        // The first argument is 1 when the card is currently selected and 0 otherwise. Energy is
        // rounded up, so 42.3 is sent as 43.
        Singleton<SecretFormationCore>.Instance.SendC2SSecretFormation(Spr_Selected.gameObject.activeSelf ? 1 : 0, _HeroCore, (int)_HeroGridType, _hp, Mathf.CeilToInt(_HeroCore.attribute[AttributeType.Energy]));
    }

    private void OnSecretFormationHandler(S2CSecretFormation msg)
    {
        // The listener is removed on the first reply on this channel, even a reply meant for
        // another member. Type 1 replies match on the proto id and type 2 on the npc number; a
        // matching reply with choose_type 0 marks the card selected.
        Messenger<S2CSecretFormation>.RemoveListener(SecretMapChannel.Get("SecretFormation"), OnSecretFormationHandler);

        if ((msg.hero_type == 1 && _HeroCore.mProtoId != msg.hero_id) || (msg.hero_type == 2 && _HeroCore.npcIndex != msg.hero_id))
        {
            return;
        }
        SetSlected(msg.choose_type == 0);
    }

    public virtual void UpdateStatus()
    {
        // Heroes are keyed by hero id and monsters by npc number. Selection is applied before HP,
        // so a dead unit brightened by SetSlected(false) is grayed again by SetDead.
        _IsSelected = Singleton<SecretFormationCore>.Instance.GetFormaUp(_HeroGridType == HeroGridType.Hero ? _HeroId : _HeroCore.npcIndex, _HeroGridType);
        SetSlected(_IsSelected);

        _SecretHero = Singleton<SecretFormationCore>.Instance.GetUsedHero(_HeroGridType == HeroGridType.Hero ? _HeroId : _HeroCore.npcIndex, _HeroGridType);
        float _hpMax = _HeroCore.attribute[AttributeType.HpMax];
        if (_SecretHero != null)
        {
            // Saved HP is a percentage of max HP: 50 with a max of 2000 gives 1000.
            SetHpAndAnger(_SecretHero.HP * _hpMax / 100f, _SecretHero.anger);
        }
        else
        {
            SetHpAndAnger(_HeroCore.attribute[AttributeType.Hp], _HeroCore.attribute[AttributeType.Energy]);
        }
    }

    public virtual void SetSlected(bool isSelected)
    {
        _IsSelected = isSelected;
        Spr_Selected.gameObject.SetActive(_IsSelected);
        if (_IsSelected)
        {
            PictureGrayOrBright.Gray(_HeroBox.gameObject);
        }
        else
        {
            PictureGrayOrBright.Normal(_HeroBox.gameObject);
        }
    }

    public virtual void SetHpAndAnger(float hp, float anger)
    {
        _HeroCore.attribute[AttributeType.Hp] = hp;          // 当前血量
        _HeroCore.attribute[AttributeType.Energy] = anger;  // 当前怒气值

        float hpRatio = hp / _HeroCore.attribute[AttributeType.HpMax];   // 血量百分比
        // Anger 50 with an energy limit of 100 gives a bar ratio of 0.5. HP at or below zero marks
        // the unit dead.
        float angerRatio = anger / Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);   // 当前怒气百分比
        _HeroBox.SetHpRatio = hpRatio;
        _HeroBox.SetAngerRatio = angerRatio;
        SetDead(hp <= 0);
    }

    public virtual void SetDead(bool isDead)
    {
        _IsDead = isDead;
        if (_IsDead)
        {
            _HeroBox.SetHpRatio = 0;
            _HeroBox.SetAngerRatio = 0;
            PictureGrayOrBright.Gray(_HeroBox.gameObject);
        }
        else if (!_IsDead && !_IsSelected)
        {
            PictureGrayOrBright.Normal(_HeroBox.gameObject);
        }
    }
}
