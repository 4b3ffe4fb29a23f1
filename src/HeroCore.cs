/*
 * Builds and keeps one hero's or monster's stats, skills and equipment slot states, and applies
 * stat changes to it during battle. Each constructor looks up the HeroList template, sets level,
 * star and quality, and copies the template's stat lists into fields through InitProperty. Base
 * values then come from ValueTool.GetHeroAttribute, or from MonsterValueTools for monsters.
 * UpdateData rebuilds the live attribute dictionary from original_attrribute and reruns passive
 * skills, and rune bonuses are applied on top. In combat, ChangeAttribute stores each change,
 * clamps it at zero and fires per-attribute callbacks that message the avatar's UI and can call
 * OnDead.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.equip;

/// <summary>
/// 英雄核心。英雄属性在这里处理
/// </summary>
public class HeroCore : CoreBase
{
    public HeroInfo mOldHeroInfo;
    /// <summary>
    /// Fighting value from before the latest server refresh; the HeroInfo constructor and
    /// InitNetData copy mFighting here before they recompute it.
    /// </summary>
    public int mOldFighting;
    public HeroInfo mHeroInfo;

    private static Dictionary<string, int> hq;

    public int id, mLevel = 1, mTemplate_id, mProtoId, npcIndex;
    /// <summary>
    /// mExpMax stays at int.MaxValue until a constructor, InitNetData or InitMonsterData reads the
    /// experience table row for mLevel.
    /// </summary>
    public int mExp, mExpMax = int.MaxValue, mFragment;
    public int mStar = 1, mQuality, mFighting;
    public int mFavorLevel = 1, mFavorLevelExp, mPriority;

    public HeroModel heroModel;
    public MonsterModel monsterModel;

    public List<EquipData> mEquip = new List<EquipData>();
    public Dictionary<int, int> mSkill = new Dictionary<int, int>();

    public List<int> mSkillIdList = new List<int>();
    public Dictionary<int, int> mRuneAttributes = new Dictionary<int, int>();

    public List<float> power, intelligence, agile;
    public List<int> e_Equip1, e_Equip2, e_Equip3, e_Equip4, e_Equip5, e_Equip6;
    public List<float> q_power, q_intelligence, q_agile, q_hp, q_attack, q_magic, q_armor, q_resistance, q_physicalcrit,
        q_magiccrit, q_hp_recovery, q_en_recovery, q_ar_penetration, q_re_penetration, q_hit, q_dodge, q_blood, q_treatment, q_en_reduce,
        e_power, e_intelligence, e_agile, e_hp, e_attack, e_magic, e_armor, e_resistance, e_physicalcrit, e_magiccrit, e_hp_recovery,
        e_en_recovery, e_ar_penetration, e_re_penetration, e_hit, e_dodge, e_blood, e_treatment, e_en_reduce;
    /// <summary>
    /// Live values that battle code reads and changes; UpdateData replaces this whole dictionary,
    /// so direct writes are lost on the next rebuild.
    /// </summary>
    public Dictionary<AttributeType, float> attribute = new Dictionary<AttributeType, float>();
    /// <summary>
    /// Snapshot taken by ResetOldAttribute before a refresh, so callers can compare through
    /// GetOldAttibute.
    /// </summary>
    public Dictionary<AttributeType, float> mOldAttribute = new Dictionary<AttributeType, float>();
    /// <summary>
    /// Baseline that UpdateData and RecoverAttribute copy back into attribute; also the divisor
    /// GetAttributePercent uses for every type except Hp.
    /// </summary>
    public Dictionary<AttributeType, float> original_attrribute = new Dictionary<AttributeType, float>();
    public List<SkillInfo> skillList = new List<SkillInfo>();

    public AvatarType avatarType;
    public AvatarBase avatar;
    public MonsterType monsterType;
    /// <summary>
    /// Callbacks that ChangeAttribute invokes after it stores a value; InitOtherAttribute registers
    /// the Hp, Energy, AttackSpeed and Speed entries.
    /// </summary>
    public Dictionary<AttributeType, AttributeDelegate> attributeAction = new Dictionary<AttributeType, AttributeDelegate>();

    public List<ImmunityModel> ImmunityList = new List<ImmunityModel>();
    /// <summary>
    /// Id of the hero whose damage is being applied to Hp; it is set only for the length of
    /// ChangeAttribute(DamageData), and -1 means none.
    /// </summary>
    public int intruderId = -1;
    /// <summary>
    /// Set by OnDead; IsDead() reads avatar.isDead instead of this field.
    /// </summary>
    public bool isDead;

    /// <summary>
    /// -1 marks a ceiling that has not been read yet. Each getter below fetches its value from
    /// OtherCore on first use and caches it; if OtherCore returns -1, the lookup runs again on
    /// every access.
    /// </summary>
    public static int _mMaxStar = -1;
    public static int _mMaxLv = -1;
    public static int _mMaxQuality = -1;
    public static int mMaxLv
    {
        get
        {
            if (_mMaxLv == -1)
            {
                _mMaxLv = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.PlayerMaxLv);
            }
            return _mMaxLv;
        }
    }
    public static int mMaxStar
    {
        get
        {
            if (_mMaxStar == -1)
            {
                _mMaxStar = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.star_ceiling);
            }
            return _mMaxStar;
        }
    }
    public static int mMaxQuality
    {
        get
        {
            if (_mMaxQuality == -1)
            {
                _mMaxQuality = Singleton<OtherCore>.Instance.GetInt(OtherRatioType.quality_ceiling);
            }
            return _mMaxQuality;
        }
    }

    public HeroCore()
    {

    }

    /// <summary>
    /// Template id only: level and star keep their field default of 1, quality stays 0, and
    /// SetAttribute builds everything else.
    /// </summary>
    public HeroCore(int id)
    {
        heroModel = CTable<int, HeroModel, HeroList>.Find(id);
        mProtoId = id;
        SetAttribute();
    }

    public HeroCore(HeroRecord record, bool isPlayer = false)
    {
        // Records that are not the player's are read as monsters, with record.id used as the
        // monster table id.
        if (isPlayer)
        {
            heroModel = CTable<int, HeroModel, HeroList>.Find(record.id);

            mLevel = record.level;
            mStar = record.star;
            mQuality = record.quality;
            mEquip.Clear();
            // Slots come straight from the record with their item id and enchant level, so
            // UpdateEquipStatus is not needed on this path.
            for (int i = 0; i < record.equipList.Count; i++)
            {
                EquipData temp = new EquipData();
                temp.mPosition = record.equipList[i].position;
                temp.mID = record.equipList[i].equipid;
                temp.mEnchantingLevel = record.equipList[i]._fumo_grade;
                mEquip.Add(temp);
            }

            // InitProperty runs before GetHeroAttribute is given this object, so the template
            // lists are already filled when it runs.
            InitProperty();

            attribute = ValueTool.GetHeroAttribute(this, true);

            InitSkillData();

            int count = record.skillList.Count;
            // Skill 0 always gets battle level 1. Later entries are applied only when the record's
            // level is positive, at the same index in skillList.
            UpdateBattleSkillByIndex(0, 1);
            for (int j = 1; j < count; j++)
            {
                if (record.skillList[j] > 0)
                {
                    UpdateBattleSkillByIndex(j, record.skillList[j]);
                }
            }

            // InitOtherAttribute also calls UpdateData, so the passives run twice on this path.
            UpdateData();
            InitOtherAttribute();
        }
        else
        {
            InitMonsterData(record.id);
        }
    }

    /// <summary>
    /// 需要等级阶级
    /// </summary>
    /// <param name="id"></param>
    /// <param name="_level"></param>
    /// <param name="_star"></param>
    /// <param name="_quality"></param>
    /// <param name="_hp"></param>
    /// <param name="_energy"></param>
    public HeroCore(int id, int _level, int _star, int _quality, int _hp, int _energy, bool isTest = false)
    {
        heroModel = CTable<int, HeroModel, HeroList>.Find(id);
        mProtoId = id;
        mLevel = _level;
        // The experience cap is read for the given level, so a level with no ExpList row would
        // fail here.
        mExpMax = CTable<int, ExpModel, ExpList>.Find(mLevel).hero_exp;
        mStar = _star;
        // Quality is clamped to 0..mMaxQuality because GetEquipID uses it as a list index. With a
        // ceiling of 12, an input of -3 gives 0 and an input of 20 gives 12.
        mQuality = Mathf.Min(Mathf.Max(0, _quality), mMaxQuality);
        SetAttribute();

        /////乱斗征召、800层演习使用下方直接血量
        if (!isTest)
        {
            // -1 for hp or energy keeps the computed value. isTest skips both overrides.
            if (_hp != -1)
                attribute[AttributeType.Hp] = _hp;
            if (_energy != -1)
                attribute[AttributeType.Energy] = _energy;
        }


        // The fighting value is computed after the hp and energy overrides.
        mFighting = DamageTools.GetFightValue(this);
    }

    /// <summary>
    /// 需要等级阶级、装备
    /// </summary>
    /// <param name="id"></param>
    /// <param name="_level"></param>
    /// <param name="_star"></param>
    /// <param name="_quality"></param>
    /// <param name="_hp"></param>
    /// <param name="_energy"></param>
    public HeroCore(int id, int _level, int _star, int _quality, int _hp, int _energy, List<game.module.question.HeroEquipSimpleInfo> equipInfo, List<int> _skill_level, bool isTest = false, bool hpIsPercent = false)
    {
        heroModel = CTable<int, HeroModel, HeroList>.Find(id);
        mProtoId = id;
        mLevel = _level;
        mExpMax = CTable<int, ExpModel, ExpList>.Find(mLevel).hero_exp;
        mStar = _star;
        mQuality = Mathf.Min(Mathf.Max(0, _quality), mMaxQuality);

        InitProperty();
        mEquip.Clear();
        // Only position and enchant level are taken from equipInfo; a null list leaves the hero
        // with no slots.
        if (equipInfo != null)
        {
            for (int i = 0; i < equipInfo.Count; i++)
            {
                int pos = equipInfo[i].position;
                int fqul = equipInfo[i].fumo_grade;

                EquipData temp = new EquipData();
                temp.mPosition = pos;
                temp.mEnchantingLevel = fqul;
                mEquip.Add(temp);
            }
        }

        attribute = ValueTool.GetHeroAttribute(this, true);

        InitSkillData();
        // Same skill rule as the record constructor: index 0 at level 1, later indexes only when
        // positive. A null list leaves every skill at the state InitSkillData set.
        if (_skill_level != null)
        {
            int count = _skill_level.Count;
            UpdateBattleSkillByIndex(0, 1);
            for (int j = 1; j < count; j++)
            {
                if (_skill_level[j] > 0)
                {
                    UpdateBattleSkillByIndex(j, _skill_level[j]);
                }
            }
        }

        InitOtherAttribute();

        /////乱斗征召、800层演习使用下方直接血量
        if (!isTest)
        {
            if (_hp != -1)
            {
                // With hpIsPercent, _hp is per mille of HpMax: _hp 500 with HpMax 2400 gives 500 *
                // 2400 / 1000 = 1200.
                if (hpIsPercent)
                {
                    attribute[AttributeType.Hp] = _hp * attribute[AttributeType.HpMax] / 1000f;
                }
                else
                {
                    attribute[AttributeType.Hp] = _hp;
                }
            }
            if (_energy != -1)
                attribute[AttributeType.Energy] = _energy;
        }
        // Computed after InitOtherAttribute and the overrides, so it sees the final hp and energy.
        mFighting = DamageTools.GetFightValue(this);
    }

    public HeroCore(HeroInfo info)
    {
        //记录旧值
        ResetOldAttribute();

        mHeroInfo = info;
        heroModel = CTable<int, HeroModel, HeroList>.Find(info.template_id);
        mProtoId = info.template_id;
        mLevel = info.level;
        mExpMax = CTable<int, ExpModel, ExpList>.Find(mLevel).hero_exp;
        mStar = info.evolution_grade;
        mQuality = Mathf.Min(Mathf.Max(0, info.advance_grade), mMaxQuality);

        mTemplate_id = info.template_id;
        mExp = info.level_exp;
        mFavorLevel = info.favor_level;
        mFavorLevelExp = info.favor_level_exp;

        // On a newly built object mFighting is still 0 here, so mOldFighting starts at 0.
        mOldFighting = mFighting;

        // On a new object mEquip and mSkillIdList are still empty, so these two calls change
        // little; SetAttribute below rebuilds the slots and skill ids and then runs both again.
        UpdateEquipStatus();
        UpdateSkill();

        SetAttribute();

        mFighting = DamageTools.GetFightValue(this);
    }

    /// <summary>
    /// Steps run in a fixed order. Template lists come first, then six empty slots at positions 1
    /// to 6 that UpdateEquipStatus fills with ids and states. Base values, skills and callbacks
    /// follow, then UpdateData and the rune bonus. Because UpdateData replaces attribute, the rune
    /// step has to come last.
    /// </summary>
    private void SetAttribute()
    {
        InitProperty();

        mEquip.Clear();
        for (int i = 1; i <= 6; i++)
        {
            EquipData temp = new EquipData();
            temp.mPosition = i;
            mEquip.Add(temp);
        }

        UpdateEquipStatus();

        attribute = ValueTool.GetHeroAttribute(this, true);

        InitSkill();
        InitOtherAttribute();

        UpdateData();

        UpdateRuneData();
    }

    /// <summary>
    /// Refreshes an existing object from server data. The old attribute values and fighting value
    /// are saved first so the change can be shown afterwards.
    /// </summary>
    public void InitNetData(HeroInfo info)
    {
        ResetOldAttribute();
        mHeroInfo = info;

        mTemplate_id = info.template_id;
        mProtoId = info.template_id;
        mLevel = info.level;
        mExpMax = CTable<int, ExpModel, ExpList>.Find(mLevel).hero_exp;
        mExp = info.level_exp;
        mStar = info.evolution_grade;
        mQuality = Mathf.Min(Mathf.Max(0, info.advance_grade), mMaxQuality);

        mFavorLevel = info.favor_level;
        mFavorLevelExp = info.favor_level_exp;

        mOldFighting = mFighting;

        // These run against the slots and skill ids left by the previous build. SetAttribute then
        // rebuilds both and runs them again with the new quality.
        UpdateEquipStatus();
        UpdateSkill();

        // Rune totals are rebuilt before SetAttribute, so its final UpdateRuneData applies the new
        // totals.
        UpdateRuneAttributes();

        SetAttribute();
        mFighting = DamageTools.GetFightValue(this);
    }

    /// <summary>
    /// 碎片ID
    /// </summary>
    public int FragmentId
    {
        get
        {
            return heroModel.soul;
        }
    }

    /// <summary>
    /// 拥有碎片数量
    /// </summary>
    public int OwnFragmentCount
    {
        // Returns 0 when the player's item map has no entry for the fragment id.
        get
        {
            game.module.question.ProtoItemInfo info = null;
            if (NetData.mPlayerData.itemMap.ContainsKey(FragmentId))
            {
                info = NetData.mPlayerData.itemMap[FragmentId];
            }
            return info != null ? info.count : 0;
        }
    }

    /// <summary>
    /// 碎片合成数量
    /// </summary>
    public int NeedFragmentCount
    {
        // The required count is the last number in the fragment item's function list: a list
        // parsed as [7, 30] gives 30, and an empty list gives 0.
        get
        {
            ItemsTableData itemTabData = Singleton<ItemsCore>.Instance.GetData(FragmentId);
            List<int> list = CFTools.AddIntList(itemTabData.items.function);
            if (list.Count == 0)
            {
                return 0;
            }
            return list[list.Count - 1];
        }
    }

    /// <summary>
    /// Overwrites or adds each current value. Keys already in mOldAttribute but missing from
    /// attribute keep their older value.
    /// </summary>
    public void ResetOldAttribute()
    {
        foreach (KeyValuePair<AttributeType, float> item in attribute)
        {
            if (mOldAttribute.ContainsKey(item.Key))
            {
                mOldAttribute[item.Key] = item.Value;
            }
            else
            {
                mOldAttribute.Add(item.Key, item.Value);
            }
        }
    }

    /// <summary>
    /// Has no effect until server HeroInfo has been set by the HeroInfo constructor or InitNetData.
    /// </summary>
    public void UpdateAttribute()
    {
        if (mHeroInfo == null)
        {
            return;
        }

        InitNetData(mHeroInfo);
    }

    /// <summary>
    /// Returns -1 for an attribute that was never set, which a caller cannot tell apart from a
    /// stored -1.
    /// </summary>
    public float GetAttibute(AttributeType type)
    {
        if (attribute.ContainsKey(type))
        {
            float tempValue = attribute[type];
            return tempValue;
        }

        return -1;
    }

    /// <summary>
    /// 获得属性的百分比，只对HP/MP有效果，用于去血条的，其他的只是基本属性不会变的
    /// </summary>
    public float GetAttributePercent(AttributeType type)
    {
        // Hp is measured against HpMax and every other type against its baseline. A missing key
        // throws, and a zero divisor gives infinity or NaN rather than an exception.
        if(type == AttributeType.Hp)
        {
            return attribute[type] / attribute[AttributeType.HpMax];
        }

        return attribute[type] / original_attrribute[type];
    }

    public float GetOldAttibute(AttributeType type)
    {
        if (mOldAttribute.ContainsKey(type))
        {
            float tempValue = mOldAttribute[type];
            return tempValue;
        }

        return -1;
    }

    /// <summary>
    /// heroModel must already be set. Each call replaces every list with a fresh parse of the
    /// template, so any earlier lists are dropped.
    /// </summary>
    public void InitProperty()
    {
        power = CFTools.AddList(heroModel.s_power);
        intelligence = CFTools.AddList(heroModel.s_intelligence);
        agile = CFTools.AddList(heroModel.s_agile);
        q_power = CFTools.AddList(heroModel.q_power);
        q_intelligence = CFTools.AddList(heroModel.q_intelligence);
        q_agile = CFTools.AddList(heroModel.q_agile);
        q_hp = CFTools.AddList(heroModel.q_hp);
        q_attack = CFTools.AddList(heroModel.q_attack);
        q_magic = CFTools.AddList(heroModel.q_magic);
        q_armor = CFTools.AddList(heroModel.q_armor);
        q_resistance = CFTools.AddList(heroModel.q_resistance);
        q_physicalcrit = CFTools.AddList(heroModel.q_physicalcrit);
        q_magiccrit = CFTools.AddList(heroModel.q_magiccrit);
        q_hp_recovery = CFTools.AddList(heroModel.q_hp_recovery);
        q_en_recovery = CFTools.AddList(heroModel.q_en_recovery);
        q_ar_penetration = CFTools.AddList(heroModel.q_ar_penetration);
        q_re_penetration = CFTools.AddList(heroModel.q_re_penetration);
        q_hit = CFTools.AddList(heroModel.q_hit);
        q_dodge = CFTools.AddList(heroModel.q_dodge);
        q_blood = CFTools.AddList(heroModel.q_blood);
        q_treatment = CFTools.AddList(heroModel.q_treatment);
        q_en_reduce = CFTools.AddList(heroModel.q_en_reduce);
        e_power = CFTools.AddList(heroModel.e_power);
        e_intelligence = CFTools.AddList(heroModel.e_intelligence);
        e_agile = CFTools.AddList(heroModel.e_agile);
        e_hp = CFTools.AddList(heroModel.e_hp);
        e_attack = CFTools.AddList(heroModel.e_attack);
        e_magic = CFTools.AddList(heroModel.e_magic);
        e_armor = CFTools.AddList(heroModel.e_armor);
        e_resistance = CFTools.AddList(heroModel.e_resistance);
        e_physicalcrit = CFTools.AddList(heroModel.e_physicalcrit);
        e_magiccrit = CFTools.AddList(heroModel.e_magiccrit);
        e_hp_recovery = CFTools.AddList(heroModel.e_hp_recovery);
        e_en_recovery = CFTools.AddList(heroModel.e_en_recovery);
        e_ar_penetration = CFTools.AddList(heroModel.e_ar_penetration);
        e_re_penetration = CFTools.AddList(heroModel.e_re_penetration);
        e_hit = CFTools.AddList(heroModel.e_hit);
        e_dodge = CFTools.AddList(heroModel.e_dodge);
        e_blood = CFTools.AddList(heroModel.e_blood);
        e_treatment = CFTools.AddList(heroModel.e_treatment);
        e_en_reduce = CFTools.AddList(heroModel.e_en_reduce);
        e_Equip1 = CFTools.AddIntList(heroModel.equip_1);
        e_Equip2 = CFTools.AddIntList(heroModel.equip_2);
        e_Equip3 = CFTools.AddIntList(heroModel.equip_3);
        e_Equip4 = CFTools.AddIntList(heroModel.equip_4);
        e_Equip5 = CFTools.AddIntList(heroModel.equip_5);
        e_Equip6 = CFTools.AddIntList(heroModel.equip_6);
    }

    /// <summary>
    /// The ContainsKey checks make repeated calls safe to stack, and each callback is registered
    /// only once. The call ends with UpdateData, which resets attribute.
    /// </summary>
    private void InitOtherAttribute()
    {
        if (!attributeAction.ContainsKey(AttributeType.Hp))
        {
            attributeAction.Add(AttributeType.Hp, HpAction);
        }
        if (!attributeAction.ContainsKey(AttributeType.Energy))
        {
            attributeAction.Add(AttributeType.Energy, EnergyAction);
        }
        if (!attributeAction.ContainsKey(AttributeType.AttackSpeed))
        {
            attributeAction.Add(AttributeType.AttackSpeed, ChangeAttackSpeed);
        }
        if (!attributeAction.ContainsKey(AttributeType.Speed))
        {
            attributeAction.Add(AttributeType.Speed, ChangeSpeed);
        }
        UpdateData();
    }

    /// <summary>
    /// Only keys present in the baseline are restored; keys that exist only in attribute keep their
    /// current value.
    /// </summary>
    public void RecoverAttribute()
    {
        foreach (KeyValuePair<AttributeType, float> item in original_attrribute)
        {
            attribute[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// Applies one DamageData entry. A value of 0 is ignored. Hp goes through damage calculation
    /// and the interrupt check, UseTreatment is passed on whole, and other types up to 201 change
    /// by formula. Anything else is logged.
    /// </summary>
    public void ChangeAttribute(DamageData damageData)
    {
        if (damageData.detectModel.value == 0)
            return;

        float tempValue = damageData.detectModel.value;
        if (damageData.detectModel.attributeType == AttributeType.Hp)
        {
            // The immunity check is made with -1 as the value, before intruderId is set, so an
            // immune hero's state is left untouched.
            if(Singleton<ImmunityManager>.Instance.IsImmunity(id, AttributeType.Hp, -1))
                return;

            intruderId = damageData.heroID;
            tempValue = DamageTools.HpDamage(this, damageData);

            // Interrupts the avatar when the calculated value exceeds HpMax times the
            // spell_interrupt ratio; with HpMax 1000 and a ratio of 0.2, a value of 250 calls
            // BeHit.
            if (tempValue > attribute[AttributeType.HpMax] * Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.spell_interrupt))
            {
                avatar.BeHit();
            }

            ChangeAttribute(damageData.detectModel.attributeType, tempValue);
        }
        else if (damageData.detectModel.attributeType == AttributeType.UseTreatment)
        {
            DamageTools.UseTreatment(this, damageData);
        }
        else if ((int)damageData.detectModel.attributeType <= 201)
        {
            if (damageData.detectModel.formula == 0)
            {
                DamageTools.PlusMinusChangeAtrribute(this, damageData);
            }
            else
            {
                DamageTools.AddSubChangeAtrribute(this, damageData);
            }
        }
        else
        {
            Debug.LogError("lose value functions:" + damageData.detectModel.attributeType);
        }
        // Cleared after the change, so callbacks fired inside the Hp branch can read the
        // attacker's id.
        intruderId = -1;
    }

    /// <summary>
    /// Reads the avatar's flag, so a hero with no avatar is never counted as dead here.
    /// </summary>
    public bool IsDead()
    {
        if(avatar != null && avatar.isDead)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds value to a stored attribute. Dead heroes and immune changes are skipped, and an unknown
    /// key is first created at 0.
    /// </summary>
    public void ChangeAttribute(AttributeType _attributeType, float value)
    {
        if (IsDead())
        {
            return;
        }

        if (!attribute.ContainsKey(_attributeType))
        {
            attribute.Add(_attributeType, 0);
        }

        // The immunity check gets the change rounded down, so -12.5 is checked as -13. The key has
        // already been added even when the change is then blocked.
        if(Singleton<ImmunityManager>.Instance.IsImmunity(id, _attributeType, Mathf.FloorToInt(value)))
            return;

        attribute[_attributeType] += value;
        // Values never go below zero: Hp 100 changed by -150 is stored as 0.
        if (attribute[_attributeType] <= 0)
        {
            attribute[_attributeType] = 0;
        }

        if (attributeAction.ContainsKey(_attributeType))
        {
            // Callbacks receive the requested change, not the amount actually applied; in the
            // example above HpAction gets -150.
            attributeAction[_attributeType].Invoke(_attributeType, value);
        }
    }

    /// <summary>
    /// Signature shared by all attributeAction callbacks: the attribute that changed and the
    /// requested change.
    /// </summary>
    public delegate void AttributeDelegate(AttributeType _attributeType, float value);

    public void HpAction(AttributeType _attributeType, float value)
    {
        if (IsDead())
        {
            return;
        }

        if (_attributeType == AttributeType.Hp)
        {
            SetPlayerMsg msg = default(SetPlayerMsg);
            msg.Hp = attribute[AttributeType.Hp];
            // Hp above HpMax is cut back to HpMax in the dictionary after msg.Hp has been read.
            if (msg.Hp > attribute[AttributeType.HpMax])
            {
                attribute[AttributeType.Hp] = attribute[AttributeType.HpMax];
            }
            msg.MaxHp = attribute[AttributeType.HpMax];

            // The UI update goes to the channel for this avatar's id, and is sent only when an
            // avatar exists.
            if (avatar != null)
                Messenger<SetPlayerMsg>.Invoke(StageChannel.Get(StageMsg.set_player, avatar.id), msg);

            // ChangeAttribute clamps Hp at zero, so reaching 0 starts death handling once. Any
            // other change is passed on to BeHitRecoverProperty with the change as given.
            if (msg.Hp <= 0 && !avatar.isDead)
            {
                OnDead();
            }
            else
            {
                DamageTools.BeHitRecoverProperty(this, value);
            }
        }
    }

    /// <summary>
    /// Flags the hero dead, runs the kill and opponent-death hooks, closes the skill icon, pays any
    /// coin reward, and handles buildings. It then removes the avatar, plays the death sound and
    /// effect keyed by template id, clears buffs and starts the ON_DEAD action. It needs a non-null
    /// avatar.
    /// </summary>
    public void OnDead()
    {
        isDead = true;
        DamageTools.KilledAddProperty(this);
        DamageTools.OpponentDeadAddProperty(this);
        Messenger.Invoke(StageChannel.Get(StageMsg.close_skillIcon, avatar.id));
        // AwardCoin pays only while avatar.isDead is false, and here it runs before the avatar's
        // ON_DEAD action.
        AwardCoin();
        if (heroModel.building == 1)
        {
            avatar.BuildDead();
        }
        RemoveAvatarMsg msg;
        msg.id = id;
        Messenger<RemoveAvatarMsg>.Invoke(StageChannel.Get(StageMsg.remove_avatar), msg);
        SoundManager.Instance.Play(heroModel.id + "_death");
        Singleton<BuffManager>.Instance.RemoveBuff(avatar.id);
        Singleton<FXmanager>.Instance.Play(heroModel.id + "_Dead_01", avatar.tran.position, 2.5f, avatar.tran.eulerAngles);
        avatar.DoAction(ACTION_NAME.ON_DEAD);
    }

    public void TreatmentAction(AttributeType _attributeType, float value)
    {

    }

    /// <summary>
    /// Only enemy avatars with a positive money value in the monster table pay out. A coin message
    /// carries the amount, and a floating tip is shown above the avatar's head.
    /// </summary>
    private void AwardCoin()
    {
        if (avatarType == AvatarType.ENEMY && avatar != null && !avatar.isDead && monsterModel.money > 0)
        {
            FxModel model;
            model = new FxModel();
            if (monsterModel.type == 1)
                model.id = 9120;
            else
                model.id = 9121;
            model.removeTime = 2;
            // Tip text is the amount with a plus sign: money 15 gives "+15".
            string format = "+" + monsterModel.money;
            AddCoinMsg msg;
            msg = new AddCoinMsg();
            msg.count = monsterModel.money;
            Messenger<AddCoinMsg>.Invoke(StageChannel.Get(StageMsg.add_coin), msg);
            TipsIconLeftManager.Instance.Dequeue(avatar.HeaderPos(), format, "battle gold", ColorDefault.c_coin_top, ColorDefault.c_coin_bottom);
        }
    }

    /// <summary>
    /// 释放技能能量增加
    /// </summary>
    /// <returns></returns>
    public bool SkillEnergy()
    {
        // Energy gained per skill is floor(energy_ratio * energy_parameter), raised to at least 1.
        // A ratio of 0.3 with a parameter of 2 gives floor(0.6) = 0, which becomes 1.
        int tempEnergy = Mathf.FloorToInt(heroModel.energy_ratio * Singleton<OtherCore>.Instance.GetInt(OtherRatioType.energy_parameter));
        if (tempEnergy <= 0)
        {
            tempEnergy = 1;
        }
        ChangeAttribute(AttributeType.Energy, tempEnergy);

        // Returns true once stored energy reaches energy_limit, meaning the bar is full.
        if (attribute[AttributeType.Energy] >= Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 世界BOSS设置能量
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public bool AddEnergy(int value)
    {
        // Same full-bar test as SkillEnergy, but the amount is given by the caller instead of
        // being derived from the template.
        ChangeAttribute(AttributeType.Energy, value);
        if (attribute[AttributeType.Energy] >= Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sends energy as a fraction of energy_limit to the avatar's UI channel; with a limit of 1000
    /// and 250 stored, it sends 0.25.
    /// </summary>
    public void EnergyAction(AttributeType _attributeType, float value)
    {
        EnergyMsg msg;
        msg.energy = attribute[AttributeType.Energy] / Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.energy_limit);
        if (msg.energy < 0)
        {
            msg.energy = 0;
            // A negative fraction is sent as 0 and adds En_reduce * 1000 to energy. That call goes
            // back through ChangeAttribute, which invokes this callback again.
            ChangeAttribute(AttributeType.Energy, attribute[AttributeType.En_reduce] * 1000);
        }

        if (avatar != null)
            Messenger<EnergyMsg>.Invoke(StageChannel.Get(StageMsg.add_energy, avatar.id), msg);
    }

    /// <summary>
    /// Passes the new attack speed total to the avatar, unlike ChangeSpeed, which passes only the
    /// change.
    /// </summary>
    public void ChangeAttackSpeed(AttributeType _attributeType, float value)
    {
        if (avatar != null)
            avatar.UpdateIntervalTime(attribute[_attributeType]);
    }

    /// <summary>
    /// Adds a starting value only if the key is missing and never overwrites an existing value.
    /// </summary>
    private void AddAttribute(AttributeType attributeType, float value)
    {
        if (!attribute.ContainsKey(attributeType))
        {
            attribute.Add(attributeType, value);
        }
    }

    /// <summary>
    /// Pushes the current attack speed to the avatar outside the callback path, for example after a
    /// rebuild.
    /// </summary>
    public void ChangeAttackSpeed()
    {
        if (avatar != null)
            avatar.UpdateIntervalTime(attribute[AttributeType.AttackSpeed]);
    }

    /// <summary>
    /// Forwards the raw change rather than the stored total, so a change of -5 reaches ReduceSpeed
    /// as -5.
    /// </summary>
    public void ChangeSpeed(AttributeType _attributeType, float value)
    {
        if (avatar != null)
            avatar.ReduceSpeed(value);
    }

    /// <summary>
    /// Sets each slot's item id and display state from server HeroInfo. Equipped slots take enchant
    /// data from the server. Other slots become LevelLimit or Equip when the item is in the bag,
    /// and otherwise follow the item's crafting state. Without server info or equip data it returns
    /// at once.
    /// </summary>
    public void UpdateEquipStatus()
    {
        if (mHeroInfo == null || mHeroInfo.equip_info == null)
        {
            return;
        }

        for (int i = 1; i <= 6; i++)
        {
            EquipData tempData = mEquip.Find(
            delegate (EquipData A)
            {
                if (A.mPosition == i)
                {
                    return true;
                }
                return false;
            });

            if (tempData == null)
            {
                continue;
            }

            // The slot's item id comes from the template list for that position at the current
            // quality.
            int mID = GetEquipID(tempData.mPosition);
            tempData.mID = mID;
            ItemsTableData temp = Singleton<ItemsCore>.Instance.GetData(mID);
            HeroEquipInfo equipInfo = mHeroInfo.equip_info.Find(
            delegate (HeroEquipInfo A)
            {
                if (A.position == tempData.mPosition)
                {
                    return true;
                }
                return false;
            });

            // The server lists this position as equipped, so the enchant level and progress come
            // from its entry.
            if (equipInfo != null)
            {
                tempData.equipStatus = EquipStatus.Equiped;
                tempData.mEnchantingLevel = equipInfo.fumo_grade;
                tempData.mEnchantingProgress = equipInfo.fumo_progress;
            }
            else
            {
                // This message is sent before the new state is worked out, so it carries the
                // slot's state from before this pass.
                Messenger<EquipStatusMsg>.Invoke(CommonChannel.Get("EquipStatusChanged"), new EquipStatusMsg(mProtoId, tempData.mID, tempData.equipStatus));
                game.module.question.ProtoItemInfo itemInfo = null;
                if (NetData.mPlayerData.itemMap.ContainsKey(mID))
                {
                    itemInfo = NetData.mPlayerData.itemMap[mID];
                }
                if (itemInfo != null && itemInfo.count > 0)
                {
                    // An item in the bag that needs a higher level than the hero has is marked
                    // LevelLimit instead of Equip.
                    if (temp.items.lv > mHeroInfo.level)
                    {
                        tempData.equipStatus = EquipStatus.LevelLimit;
                    }
                    else
                    {
                        tempData.equipStatus = EquipStatus.Equip;
                    }
                }
                else
                {
                    // Not in the bag: the item's crafting state is refreshed, then mapped to None,
                    // NoMaterial or one of the two crafting states, again split by the level
                    // requirement.
                    temp.UpdateHeCheng();
                    if (temp.HeChengStatus == HeChengStatus.None)
                    {
                        tempData.equipStatus = EquipStatus.None;
                    }
                    else if (temp.HeChengStatus == HeChengStatus.NoMaterial)
                    {
                        tempData.equipStatus = EquipStatus.NoMaterial;
                    }
                    else
                    {
                        if (temp.items.lv > mHeroInfo.level)
                        {
                            tempData.equipStatus = EquipStatus.CanHeChengButLevelLimit;
                        }
                        else
                        {
                            tempData.equipStatus = EquipStatus.CanHeCheng;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Monster path: the hero template comes from the monster's hero field, and stat values are
    /// filled by MonsterValueTools instead of ValueTool.
    /// </summary>
    public void InitMonsterData(int monsterid)
    {

        mProtoId = monsterid;
        monsterModel = CTable<int, MonsterModel, MonsterList>.Find(monsterid);

        heroModel = CTable<int, HeroModel, HeroList>.Find(monsterModel.hero);

        //不需要自身数值，从怪物表获取
        Singleton<MonsterValueTools>.Instance.MonsterAtrribute(this, monsterid);

        // Uses mLevel as it stands after MonsterAtrribute; if that leaves it alone, the default of
        // 1 is used.
        mExpMax = CTable<int, ExpModel, ExpList>.Find(mLevel).hero_exp;

        InitOtherAttribute();

        // The fighting value is read from the monster table, not calculated by DamageTools.
        mFighting = monsterModel.fighting;
    }

    /// <summary>
    /// Same as the single-argument version, with hp given per mille of HpMax and energy given as an
    /// absolute value; -1 keeps the computed value.
    /// </summary>
    public void InitMonsterData(int monsterid, int _hp, int _engery)
    {
        InitMonsterData(monsterid);

        if (_hp != -1)
        {
            attribute[AttributeType.Hp] = _hp * attribute[AttributeType.HpMax] / 1000f;
        }

        if (_engery != -1)
        {
            attribute[AttributeType.Energy] = _engery;
        }
    }

    /// <summary>
    /// Positions 1 to 6 index their template list by mQuality, so each list needs at least mQuality
    /// + 1 entries. Any other position returns 0.
    /// </summary>
    public int GetEquipID(int position)
    {
        switch (position)
        {
            case 1:
                return e_Equip1[mQuality];
            case 2:
                return e_Equip2[mQuality];
            case 3:
                return e_Equip3[mQuality];
            case 4:
                return e_Equip4[mQuality];
            case 5:
                return e_Equip5[mQuality];
            case 6:
                return e_Equip6[mQuality];
        }

        return 0;
    }

    /// <summary>
    /// Sums rune bonuses by attribute id. Each rune's function string is split on '-', and each
    /// token is mapped by GetAttributeAddition. Two runes each with tokens "5-7", attack 30 and
    /// armor 20, give {5: 60, 7: 40}.
    /// </summary>
    public void UpdateRuneAttributes()
    {
        if (mHeroInfo == null)
        {
            return;
        }

        mRuneAttributes.Clear();
        if (mHeroInfo.rune_info_bean.Count <= 0)
        {
            return;
        }
        // This local id hides the field id for the rest of the method.
        int id = 0;
        int fnum = 0;
        for (int i = 0; i < mHeroInfo.rune_info_bean.Count; i++)
        {
            ItemsModel tempModel = CTable<int, ItemsModel, ItemsList>.Find(mHeroInfo.rune_info_bean[i].rune_template_id);

            string str = tempModel.function;
            string[] strArray = str.Split('-');

            for (int j = 0; j < strArray.Length; j++)
            {
                // A token with no case leaves both outputs at 0, which adds 0 under key 0.
                GetAttributeAddition(tempModel, strArray[j], out fnum, out id);
                if (mRuneAttributes.ContainsKey(id))
                {
                    mRuneAttributes[id] += fnum;
                }
                else
                {
                    mRuneAttributes.Add(id, fnum);
                }
            }
        }
        UpdateRuneData();
    }

    public void UpdateRuneData()
    {
        // This starts again from original_attrribute with passives reapplied, so each call replaces
        // the earlier rune bonus rather than adding to it.
        UpdateData();
        foreach (KeyValuePair<int, int> item in mRuneAttributes)
        {
            // Ids 33, 34 and 35 are summed but not applied here. Other totals are per mille of the
            // current value: attack 200 with a total of 60 becomes 200 + 200 * 0.06 = 212. Every
            // applied key, including 0 from an unmatched token, must already be in attribute,
            // because += on a missing key throws KeyNotFoundException.
            if (item.Key != 33 && item.Key != 34 && item.Key != 35)
            {
                attribute[(AttributeType)item.Key] += attribute[(AttributeType)item.Key] * (item.Value / 1000f);
            }
        }
    }

    /// <summary>
    /// Maps one token to an item field and to the same number as an attribute id, covering 1 to 19
    /// and 33 to 37; any other token leaves both outputs at 0.
    /// </summary>
    public void GetAttributeAddition(ItemsModel itemmodel, string strnum, out int fnum, out int id)
    {
        fnum = 0;
        id = 0;
        switch (strnum)
        {
            case "1":
                fnum = itemmodel.power;//力量
                id = 1;
                break;
            case "2":
                fnum = itemmodel.intelligence;//智力
                id = 2;
                break;
            case "3":
                fnum = itemmodel.agile;//敏捷
                id = 3;
                break;
            case "4":
                fnum = itemmodel.hp;//血量
                id = 4;
                break;
            case "5":
                fnum = itemmodel.attack;//物理攻击力
                id = 5;

                break;
            case "6":
                fnum = itemmodel.magic;//魔法攻击
                id = 6;
                break;
            case "7":
                fnum = itemmodel.armor;//物防
                id = 7;
                break;
            case "8":
                fnum = itemmodel.resistance;
                id = 8;
                break;
            case "9":
                fnum = itemmodel.physicalcrit;
                id = 9;
                break;
            case "10":
                fnum = itemmodel.magiccrit;
                id = 10;
                break;
            case "11":
                fnum = itemmodel.hpRecovery;
                id = 11;
                break;
            case "12":
                fnum = itemmodel.enRecovery;
                id = 12;
                break;
            case "13":
                fnum = itemmodel.arPenetration;
                id = 13;
                break;
            case "14":
                fnum = itemmodel.rePenetration;
                id = 14;
                break;
            case "15":
                fnum = itemmodel.hit;
                id = 15;
                break;
            case "16":
                fnum = itemmodel.dodge;
                id = 16;
                break;
            case "17":
                fnum = itemmodel.blood;
                id = 17;
                break;
            case "18":
                // treatment and enReduce are truncated toward zero by the int cast, so 12.9
                // becomes 12.
                fnum = (int)itemmodel.treatment;
                id = 18;
                break;
            case "19":
                fnum = (int)itemmodel.enReduce;
                id = 19;
                break;
            case "33":
                fnum = itemmodel.attack_speed;
                id = 33;
                break;
            case "34":
                fnum = itemmodel.hurt_reduce;
                id = 34;
                break;
            case "35":
                fnum = itemmodel.init_sp;
                id = 35;
                break;
            case "36":
                fnum = itemmodel.anti_debuff;
                id = 36;
                break;
            case "37":
                fnum = itemmodel.reduce_debuff;
                id = 37;
                break;
        }
    }

    /// <summary>
    /// Rebuilds the skill lists from the template, then applies levels from server info when it is
    /// present.
    /// </summary>
    public void InitSkill()
    {
        InitSkillData();

        UpdateSkill();
    }

    /// <summary>
    /// Parses the template's skill list into ids and battle SkillInfo objects, with both lists kept
    /// in the same order.
    /// </summary>
    public void InitSkillData()
    {
        List<string> tempSkillIsList = CFTools.GetList(heroModel.skilllist);

        mSkillIdList.Clear();
        skillList.Clear();
        int tempSkillId = 0;
        for (int i = 0; i < tempSkillIsList.Count; i++)
        {
            // TryParse leaves 0 for text it cannot read. Such entries are logged and skipped,
            // which moves later skills to lower indexes than in the raw list.
            int.TryParse(tempSkillIsList[i], out tempSkillId);

            if(tempSkillId == 0)
            {
                Debug.LogError("Error skill id : " + heroModel.skilllist + "   index:" +i);
                continue;
            }

            mSkillIdList.Add(tempSkillId);
            // skillList is cleared and rebuilt here, so its order follows mSkillIdList.
            SkillInfo info = new SkillInfo(CTable<string, SkillDataBase, SkillObjectList>.Find(tempSkillIsList[i]));
            info.hero = this;
            info.skillID = tempSkillId;
            skillList.Add(info);
        }
    }

    /// <summary>
    /// Unlocks the first _count skills; a count above the list length stops at the end of the list.
    /// </summary>
    public void UnlockAllSkill(int _count)
    {
        for(int i=0; i<_count; i++)
        {
            if(i >= skillList.Count)
            {
                break;
            }

            skillList[i].isLock = false;
        }
    }

    /// <summary>
    /// Index 0 always gets battle level 1. Index i from 1 on reads server skill_level[i - 1], or 0
    /// past its end. With skill_level [3, 0] and four ids, i = 1 gets 3, i = 2 gets 0 and i = 3
    /// gets 0. Every level, including 0, goes into mSkill, but index 0 never does.
    /// </summary>
    public void UpdateSkill()
    {
        int tempLevel = mHeroInfo == null ? 0 : mHeroInfo.skill_level.Count;
        int tempCurremtLevel = 0;
        UpdateBattleSkillByIndex(0, 1);
        for (int i = 1; i < mSkillIdList.Count; i++)
        {
            tempCurremtLevel = i > tempLevel ? 0 : mHeroInfo.skill_level[i - 1];
            if (tempCurremtLevel > 0)
            {
                UpdateBattleSkillByIndex(i, tempCurremtLevel);
            }
            UpdateSkillById(mSkillIdList[i], tempCurremtLevel);
        }
        UpdateData();
    }

    /// <summary>
    /// Every rebuild starts again from the baseline, then passive skills are applied by
    /// PassiveSkillManager.
    /// </summary>
    public void UpdateData()
    {
        attribute = DictionaryHelper.Copy(original_attrribute);

        Singleton<PassiveSkillManager>.Instance.DoPassiveInit(this);
    }

    /// <summary>
    /// 皮肤使用，世界地图挑战是玩家自身的技能，皮肤选中是其他技能，这样做纯粹图省事
    /// </summary>
    /// <param name="skillIdIndex"></param>
    /// <param name="currentLevel"></param>
    public void UpdateSkillByIndex(int skillIdIndex, int currentLevel)
    {
        // skillIdIndex is a server skill_level slot, which maps to skill id index + 1. With four
        // ids, slots 0 to 2 are accepted. mHeroInfo must be set, and only mSkill changes here, not
        // the battle skillList.
        if (skillIdIndex < 0 || skillIdIndex + 1 >= mSkillIdList.Count)
        {
            return;
        }
        mHeroInfo.skill_level[skillIdIndex] = currentLevel;
        UpdateSkillById(mSkillIdList[skillIdIndex + 1], currentLevel);
    }

    /// <summary>
    /// 根据技能ID设置该技能的等级，类似升级。若英雄不存在该技能id，则返回
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="currentLevel"></param>
    public void UpdateSkillById(int skillId, int currentLevel)
    {
        // Ids the hero does not have are ignored; otherwise the level is stored or replaced.
        if (!mSkillIdList.Contains(skillId))
        {
            return;
        }

        if (mSkill.ContainsKey(skillId))
        {
            mSkill[skillId] = currentLevel;
        }
        else
        {
            mSkill.Add(skillId, currentLevel);
        }
    }

    /// <summary>
    /// Returns at least 1 for a recorded skill, even if it was recorded at 0, and 0 when nothing is
    /// recorded. An index outside mSkillIdList throws.
    /// </summary>
    public int GetSkillLvByIndex(int index)
    {
        int skillID = mSkillIdList[index];
        if (mSkill.ContainsKey(skillID))
        {
            return Mathf.Max(mSkill[skillID], 1);
        }

        return 0;
    }

    public int GetSkillLvById(int skillId)
    {
        if (mSkill.ContainsKey(skillId))
        {
            return Mathf.Max(mSkill[skillId], 1);
        }
        return 0;
    }

    /// <summary>
    /// Sets the battle level and unlocks the skill when the index is in range; other indexes are
    /// ignored without an error.
    /// </summary>
    protected void UpdateBattleSkillByIndex(int _index, int _level)
    {
        if (skillList != null && skillList.Count > _index)
        {
            skillList[_index].level = _level;
            skillList[_index].isLock = false;
        }
    }
}
