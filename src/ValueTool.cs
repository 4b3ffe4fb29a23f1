/*
 * Builds hero attribute totals as dictionaries keyed by AttributeType. GetHeroAttribute sums the
 * hero model's base stats, per-level growth for the current star and two quality-indexed tables.
 * OneToTwo then derives secondary stats from power, agility and intelligence, InitEquip merges in
 * worn equipment, and fixed extras are added before a copy is stored as the hero's original
 * attributes. GetRuneAllAttribute later scales entries of that copy by rune values given in
 * thousandths. Equipment totals come from item table attributes plus enchant stats multiplied by
 * enchant level; AddAttr and AttrCombine add into a dictionary and create missing keys.
 */
using System.Collections.Generic;
using UnityEngine; 
 

//属性类
public class ValueTool
{
    public struct HeroShow
    {
        public int mId;
        public int mQuality;
    }

    /// <summary>
    /// Changes hd as well as returning a result: mPriority is copied from the model and
    /// original_attrribute is replaced with a snapshot of the final totals.
    /// </summary>
    public static Dictionary<AttributeType, float> GetHeroAttribute(HeroCore hd, bool show = true)
    {
        int templateId = hd.mTemplate_id;
        int level = hd.mLevel;
        // Stars count from 1, so star 1 reads index 0 of the growth arrays; a star of 0 or less
        // logs an error and skips growth.
        int starlevel = hd.mStar - 1;
        // The quality enum value indexes every q_ and e_ array below, so each array needs more
        // entries than that value.
        int quality = (int)hd.mQuality;

        hd.mPriority = hd.heroModel.priority;
        Dictionary<AttributeType, float> attr = new Dictionary<AttributeType, float>();
        // Base stats from the hero model start the sums; every later block adds onto these keys
        // through AddAttr.
        AddAttr(attr, AttributeType.Power, hd.heroModel.power);
        AddAttr(attr, AttributeType.Intelligence, hd.heroModel.intelligence);
        AddAttr(attr, AttributeType.Agile, hd.heroModel.agile);
        AddAttr(attr, AttributeType.Hp, hd.heroModel.hp);
        AddAttr(attr, AttributeType.Attack, hd.heroModel.attack);
        AddAttr(attr, AttributeType.Magic, hd.heroModel.magic);
        AddAttr(attr, AttributeType.Armor, hd.heroModel.armor);
        AddAttr(attr, AttributeType.Resistance, hd.heroModel.resistance);
        AddAttr(attr, AttributeType.Physicalcrit, hd.heroModel.physicalcrit);
        AddAttr(attr, AttributeType.Magiccrit, hd.heroModel.magiccrit);

        if (starlevel >= 0)
        {
            float tmpPower = hd.power[starlevel] * level;
            // Growth for the current star times hero level, e.g. a power growth of 2.5 at level 10
            // adds 25 power.
            AddAttr(attr, AttributeType.Power, hd.power[starlevel] * level);
            AddAttr(attr, AttributeType.Intelligence, hd.intelligence[starlevel] * level);
            AddAttr(attr, AttributeType.Agile, hd.agile[starlevel] * level);
        }
        else
        {
            Debug.LogError("hero star error!");
        }

        // Quality bonuses are added flat on top of the base and growth values.
        AddAttr(attr, AttributeType.Power, hd.q_power[quality]);
        AddAttr(attr, AttributeType.Intelligence, hd.q_intelligence[quality]);
        AddAttr(attr, AttributeType.Agile, hd.q_agile[quality]);
        AddAttr(attr, AttributeType.Hp, hd.q_hp[quality]);
        AddAttr(attr, AttributeType.Attack, hd.q_attack[quality]);
        AddAttr(attr, AttributeType.Magic, hd.q_magic[quality]);
        AddAttr(attr, AttributeType.Armor, hd.q_armor[quality]);
        AddAttr(attr, AttributeType.Resistance, hd.q_resistance[quality]);
        AddAttr(attr, AttributeType.Physicalcrit, hd.q_physicalcrit[quality]);
        AddAttr(attr, AttributeType.Magiccrit, hd.q_magiccrit[quality]);
        // From Hp_recovery on, these attributes come only from the quality tables and equipment,
        // not from the base or growth blocks.
        AddAttr(attr, AttributeType.Hp_recovery, hd.q_hp_recovery[quality]);
        AddAttr(attr, AttributeType.En_recovery, hd.q_en_recovery[quality]);
        AddAttr(attr, AttributeType.Ar_penetration, hd.q_ar_penetration[quality]);
        AddAttr(attr, AttributeType.Re_penetration, hd.q_re_penetration[quality]);
        AddAttr(attr, AttributeType.Hit, hd.q_hit[quality]);
        AddAttr(attr, AttributeType.Dodge, hd.q_dodge[quality]);
        AddAttr(attr, AttributeType.Blood, hd.q_blood[quality]);
        AddAttr(attr, AttributeType.Treatment, hd.q_treatment[quality]);
        AddAttr(attr, AttributeType.En_reduce, hd.q_en_reduce[quality]);

        // The second quality-indexed table is also added flat and covers the same attributes as
        // the first.
        AddAttr(attr, AttributeType.Power, hd.e_power[quality]);
        AddAttr(attr, AttributeType.Intelligence, hd.e_intelligence[quality]);
        AddAttr(attr, AttributeType.Agile, hd.e_agile[quality]);
        AddAttr(attr, AttributeType.Hp, hd.e_hp[quality]);
        AddAttr(attr, AttributeType.Attack, hd.e_attack[quality]);
        AddAttr(attr, AttributeType.Magic, hd.e_magic[quality]);
        AddAttr(attr, AttributeType.Armor, hd.e_armor[quality]);
        AddAttr(attr, AttributeType.Resistance, hd.e_resistance[quality]);
        AddAttr(attr, AttributeType.Physicalcrit, hd.e_physicalcrit[quality]);
        AddAttr(attr, AttributeType.Magiccrit, hd.e_magiccrit[quality]);
        AddAttr(attr, AttributeType.Hp_recovery, hd.e_hp_recovery[quality]);
        AddAttr(attr, AttributeType.En_recovery, hd.e_en_recovery[quality]);
        AddAttr(attr, AttributeType.Ar_penetration, hd.e_ar_penetration[quality]);
        AddAttr(attr, AttributeType.Re_penetration, hd.e_re_penetration[quality]);
        AddAttr(attr, AttributeType.Hit, hd.e_hit[quality]);
        AddAttr(attr, AttributeType.Dodge, hd.e_dodge[quality]);
        AddAttr(attr, AttributeType.Blood, hd.e_blood[quality]);
        AddAttr(attr, AttributeType.Treatment, hd.e_treatment[quality]);
        AddAttr(attr, AttributeType.En_reduce, hd.e_en_reduce[quality]);

        // Runs after all primary stats are summed, so the derived values use the full power,
        // agility and intelligence.
        OneToTwo(hd, attr);

        // InitEquip returns a new dictionary, so attr is reassigned. The equipment totals merged
        // in have already been through OneToTwo on their own.
        attr = InitEquip(hd, attr);

        // HpMax starts equal to the summed Hp, equipment included; Hp is present because the base
        // block always adds it.
        AddAttr(attr, AttributeType.HpMax, attr[AttributeType.Hp]);
        //初始能量为零
        AddAttr(attr, AttributeType.Energy, 0);
        AddAttr(attr, AttributeType.Additional_Hp, 0); 
        // AttackSpeed takes the model's interval value directly.
        AddAttr(attr, AttributeType.AttackSpeed, hd.heroModel.interval);

        // The reduction and debuff keys are created at zero so they exist in the result and in the
        // original snapshot.
        AddAttr(attr, AttributeType.Reduce_Physical, 0);
        AddAttr(attr, AttributeType.Reduce_Magic, 0);
        AddAttr(attr, AttributeType.Reduce_Magic_Physical, 0);

        // Speed is a fixed 5.7 for every hero and is not read from any table.
        AddAttr(attr, AttributeType.Speed, 5.7f);

        AddAttr(attr, AttributeType.anti_debuff, 0);
        AddAttr(attr, AttributeType.reduce_debuff, 0);

        // Taken before any rune bonus is applied; GetRuneAllAttribute scales rune percentages
        // against this snapshot.
        hd.original_attrribute = DictionaryHelper.Copy(attr);
        
        return attr;
    }

    /// <summary>
    /// Adds to an existing key or creates it, so repeated calls accumulate, e.g. Power 10 then 5
    /// gives 15.
    /// </summary>
    private static void AddAttr(Dictionary<AttributeType, float> sum, AttributeType atype, float value)
    {
        if (sum.ContainsKey(atype))
            sum[atype] += value;
        else
            sum.Add(atype, value);
    }

    //所以属性 1->2
    private static void OneToTwo(HeroCore core, Dictionary<AttributeType, float> attr)
    {
        // The model's type picks the main attribute that is added to Attack a second time; a type
        // matching no case adds nothing extra.
        HeroAttrType at = (HeroAttrType)core.heroModel.type;
        float attack = 0;
        float power = attr.ContainsKey(AttributeType.Power) ? attr[AttributeType.Power] : 0;
        float agile = attr.ContainsKey(AttributeType.Agile) ? attr[AttributeType.Agile] : 0;
        float intelligence = attr.ContainsKey(AttributeType.Intelligence) ? attr[AttributeType.Intelligence] : 0;

        switch (at)
        {
            case HeroAttrType.power:
                attack = power;
                break;
            case HeroAttrType.intelligence:
                attack = intelligence;
                break;
            case HeroAttrType.agile:
                attack = agile;
                break;
        }

        // With power 10, agility 20, intelligence 5 on an agility hero, this gives Hp +200, Attack
        // +40, Magic +10, Physicalcrit +6.5, Magiccrit +2, Armor +6 and Resistance +2.25.
        AddAttr(attr, AttributeType.Hp, 20 * power);
        AddAttr(attr, AttributeType.Attack, agile + attack);
        AddAttr(attr, AttributeType.Magic, 2 * intelligence);
        AddAttr(attr, AttributeType.Physicalcrit, (agile * 0.3f + power * 0.05f));
        AddAttr(attr, AttributeType.Magiccrit, (intelligence * 0.3f + power * 0.05f));
        AddAttr(attr, AttributeType.Armor, power * 0.4f + agile * 0.1f);
        AddAttr(attr, AttributeType.Resistance, intelligence * 0.45f);

        // Totals are read again after the additions, so the percentages use base plus derived
        // ratings.
        float fpcrit = attr.ContainsKey(AttributeType.Physicalcrit) ? attr[AttributeType.Physicalcrit] : 0;
        float fmcrit = attr.ContainsKey(AttributeType.Magiccrit) ? attr[AttributeType.Magiccrit] : 0;
        float farmor = attr.ContainsKey(AttributeType.Armor) ? attr[AttributeType.Armor] : 0;
        float ftenetration = attr.ContainsKey(AttributeType.Ar_penetration) ? attr[AttributeType.Ar_penetration] : 0;
        float fresistance = attr.ContainsKey(AttributeType.Resistance) ? attr[AttributeType.Resistance] : 0;
        float frpenetration = attr.ContainsKey(AttributeType.Re_penetration) ? attr[AttributeType.Re_penetration] : 0;

        // Divisor comes from the BattleRatio table keyed by hero level; as it grows, the same
        // rating yields a lower percentage.
        float oridivision = CTable<int, BattleRatioModel, BattleRatioList>.Find(core.mLevel).value;

        float fpercent = fpcrit / oridivision;
        // The ratio is clamped to 0 to 7 and then multiplied by 100: crit 50 with divisor 100
        // gives 50.
        AddAttr(attr, AttributeType.PhysicalCritPercent, Mathf.Clamp(fpercent, 0, 7) * 100);

        float fmpercent = fmcrit / oridivision;
        AddAttr(attr, AttributeType.MagiccritPercent, Mathf.Clamp(fmpercent, 0, 7) * 100);


        // Penetration is subtracted before dividing and the ratio is capped at 0.8, so
        // ArmorPercent stays in 0 to 80. Armor 120, penetration 20 and divisor 100 give 1.0,
        // clamped to 80.
        float farmorpercent = (farmor - ftenetration) / oridivision;
        AddAttr(attr, AttributeType.ArmorPercent, Mathf.Clamp(farmorpercent, 0, 0.8f) * 100);

        // Same rule as armor: resistance minus its penetration, divided by the level divisor, kept
        // within 0 to 80 percent.
        float fyzpercent = (fresistance - frpenetration) / oridivision;
        AddAttr(attr, AttributeType.ResistancePercent, Mathf.Clamp(fyzpercent, 0, 0.8f) * 100);
    }

    public static void FightPower(HeroCore heroCore)
    {

    }

    private static void AttrCombine(Dictionary<AttributeType, float> sum, Dictionary<AttributeType, float> plus)
    {
        // Adds every entry of plus into sum in place; plus is only read.
        foreach (AttributeType atype in plus.Keys)
        {
            if (sum.ContainsKey(atype))
                sum[atype] += plus[atype];
            else
                sum.Add(atype, plus[atype]);
        }
    }

    //从表中获取装备1级属性
    public static Dictionary<AttributeType, float> GetEquipAttributeById(int id)
    {
        ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(id);
        // Returns itemdata.attribute as it is; the callers in this class only read it through
        // AttrCombine.
        return itemdata.attribute;
    }

    //获取附灵属性
    public static Dictionary<AttributeType, float> GetEquipEnchantAttribute(int id, int elv)
    {
        Dictionary<AttributeType, float> attr = new Dictionary<AttributeType, float>();
        // The equipment id is also the EnchantModel key, so the table needs a row for every id
        // passed in.
        EnchantModel m = CTable<int, EnchantModel, EnchantList>.Find(id);
        // Each enchant stat is multiplied by the enchant level, e.g. attack 4 at level 3 gives 12.
        // Level 0 still yields all nineteen keys, each with value zero.
        attr[AttributeType.Power] = m.power * elv;
        attr[AttributeType.Intelligence] = m.intelligence * elv;
        attr[AttributeType.Agile] = m.agile * elv;
        attr[AttributeType.Hp] = m.hp * elv;
        attr[AttributeType.Attack] = m.attack * elv;
        attr[AttributeType.Magic] = m.magic * elv;
        attr[AttributeType.Armor] = m.armor * elv;
        attr[AttributeType.Resistance] = m.resistance * elv;
        attr[AttributeType.Physicalcrit] = m.physicalcrit * elv;
        attr[AttributeType.Magiccrit] = m.magiccrit * elv;
        attr[AttributeType.Hp_recovery] = m.hpRecovery * elv;
        attr[AttributeType.En_recovery] = m.enRecovery * elv;
        attr[AttributeType.Ar_penetration] = m.arPenetration * elv;
        attr[AttributeType.Re_penetration] = m.rePenetration * elv;
        attr[AttributeType.Hit] = m.hit * elv;
        attr[AttributeType.Dodge] = m.dodge * elv;
        attr[AttributeType.Blood] = m.blood * elv;
        attr[AttributeType.Treatment] = m.treatment * elv;
        attr[AttributeType.En_reduce] = m.enReduce * elv;

        return attr;
    }

    //获取某件装备全部属性
    public static Dictionary<AttributeType, float> GetOneEquipAttribute(EquipData data)
    {
        // Unlike GetAllEquipAttribute, this applies no OneToTwo conversion, so the result holds
        // only the item's own base and enchant stats.
        Dictionary<AttributeType, float> attr = new Dictionary<AttributeType, float>();

        Dictionary<AttributeType, float> Equipattr = GetEquipAttributeById(data.mID);
        AttrCombine(attr, Equipattr);

        // The same item id drives both the base and the enchant lookup, with the enchant level as
        // the multiplier.
        Dictionary<AttributeType, float> eattr = GetEquipEnchantAttribute(data.mID, data.mEnchantingLevel);
        AttrCombine(attr, eattr);

        return attr;
    }

    //获取已装备状态的全部属性
    public static Dictionary<AttributeType, float> GetAllEquipAttribute(HeroCore hd)
    {
        Dictionary<AttributeType, float> attr = new Dictionary<AttributeType, float>();
        for (int i = 0; i < hd.mEquip.Count; i++)
        {
            // Only items with status Equiped contribute; the rest of mEquip is skipped.
            if (hd.mEquip[i].equipStatus == EquipStatus.Equiped)
            {
                Dictionary<AttributeType, float> Equipattr = GetEquipAttributeById(hd.mEquip[i].mID);
                AttrCombine(attr, Equipattr);

                Dictionary<AttributeType, float> eattr = GetEquipEnchantAttribute(hd.mEquip[i].mID, hd.mEquip[i].mEnchantingLevel);
                AttrCombine(attr, eattr);
            }
        }

        // Derives secondary stats and level-scaled percentages from the equipment totals alone,
        // before they are merged into the hero's sums.
        OneToTwo(hd, attr);
        return attr;
    }

    //获取宝石全部属性
    public static Dictionary<AttributeType, float> GetRuneAllAttribute(HeroCore hd, Dictionary<AttributeType, float> attr)
    {
        // original_attrribute must already hold every rune key read here, so GetHeroAttribute has
        // to run first. rune.Value is in thousandths: 50 on an original Attack of 200 adds 10.
        foreach (KeyValuePair<int, int> rune in hd.mRuneAttributes)
        { 
            // Damage bonuses against the three unit types (keys 33 to 35) are skipped here, as in
            // HeroCore.UpdateRuneData.
            if (rune.Key!=(int)AttributeType.attack_speed&&
                rune.Key!=(int)AttributeType.hurt_reduce&&
                rune.Key!=(int)AttributeType.init_sp)//除地空单位伤害之外的属性加成
            {
                if (attr.ContainsKey((AttributeType)rune.Key))
                {
                    // The bonus scales the snapshot, not the current value in attr, so several
                    // calls or runes on one key add up without compounding.
                    attr[(AttributeType)rune.Key] += hd.original_attrribute[(AttributeType)rune.Key] * (rune.Value / 1000.0f);
                }
                else
                {
                    attr.Add((AttributeType)rune.Key, hd.original_attrribute[(AttributeType)rune.Key] * (rune.Value / 1000.0f));
                }
            }
        }

        return attr;
    }

    //获取英雄拥有属性;装备在身的属性加成+英雄基础属性。
    public static Dictionary<AttributeType, float> GetAttribute(HeroCore hd)
    {
        // Wraps GetHeroAttribute in a fresh dictionary; as a side effect, hd.original_attrribute
        // is refreshed.
        Dictionary<AttributeType, float> attr = new Dictionary<AttributeType, float>();
        // The hero total already includes worn equipment, so equipment is not added again here.
        Dictionary<AttributeType, float> heroAttr = GetHeroAttribute(hd, false);
        AttrCombine(attr, heroAttr);

        return attr;
    }

    public static Dictionary<AttributeType, float> InitEquip(HeroCore hd, Dictionary<AttributeType, float> attr)
    {
        // A new dictionary is built so the attr passed in stays unchanged; hero values and
        // equipment totals are summed into it.
        Dictionary<AttributeType, float> attr2 = new Dictionary<AttributeType, float>();
        Dictionary<AttributeType, float> equipAttr = GetAllEquipAttribute(hd);
        AttrCombine(attr2, attr);
        AttrCombine(attr2, equipAttr);
        return attr2;
    }

    private static void AddAttribute(Dictionary<AttributeType, float> attrList, AttributeType attr, bool valueType, float value)
    {
        // When valueType is false the value is subtracted. A key whose total lands exactly on zero
        // is removed, e.g. adding 5 then subtracting 5 drops it.
        if (!valueType)
            value *= -1f;

        if (attrList.ContainsKey(attr))
        {
            attrList[attr] += value;
            if (attrList[attr] == 0)
                attrList.Remove(attr);
        }
        else
            attrList.Add(attr, value);
    }
}
