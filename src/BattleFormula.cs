/*
 * Static combat arithmetic. attack turns one hit into damage using attacker and defender stats,
 * buffs and random rolls. healCalc, bloodGet, yunHitRate and isMultiCast give a heal amount,
 * life-steal, a hit chance and a cast count. Each method branches on monsterModel.id: zero reads
 * the unit's heroBean or heroCore, and nonzero reads its MonsterModel row. The base physical and
 * magic formulas come from the native imports t1 and t2 in the "math" library, and
 * UnityEngine.Random rolls make equal inputs give different results.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using game.module.battle;

public class BattleFormula {

    [DllImport("math")]
    private static extern float t1(float a1, float a2, float a3);

    [DllImport("math")]
    private static extern float t2(float a1, float a2);


    /// <summary>
    /// Returns 1 for a null controller. Heroes use their own HeroCore's level; monsters use their
    /// row's lv.
    /// </summary>
    public static int getHeroLevel(VoStatusControll heroCtrl) {
        // When monsterModel.id is 0 the controller counts as a hero, so its heroCore must be set.
        int heroLevel = 1;
        if (heroCtrl == null) {
            return heroLevel;
        }

        if (heroCtrl.monsterModel.id == 0) {
            HeroCore hc = heroCtrl.heroCore;

            heroLevel = hc.mLevel;
        } else {
            MonsterModel monsterModel = heroCtrl.monsterModel;
            heroLevel = monsterModel.lv;
        }

        return heroLevel;
    }

    /// <summary>
    /// Steps run in this order: base stats, property buffs, skill buffs, crit chance, base formula,
    /// damage-rate multiplier, defender damage buffs, attacker bonus buffs, hurt_reduce, random
    /// spread, absorb and immunity buffs, then skill-specific scaling. A null attacker or defender
    /// returns zero damage with miss and crit both false.
    /// </summary>
    public static OrcHurtRet attack(VoStatusControll attackerCtrl, VoStatusControll attackeeCtrl, OrcSkillModel skillModel, int skillLevel) {
        OrcHurtRet retValue = new OrcHurtRet(0f, false, false);

        float damage = 0f;
        if (attackerCtrl == null || attackeeCtrl == null) {

            return retValue;
        }

        // The skill's base grows linearly with level. For example, init_damage 50, level_damage 10
        // and skillLevel 3 give 70, which is then added to the attacker's attack or magic before
        // the base formula.
        float addedDamage = skillModel.init_damage + skillModel.level_damage * (skillLevel - 1);

        float attackerAttack = 0f, attackerMagic = 0f;
        float attackerCrit = 0f;
        if (attackerCtrl.monsterModel.id == 0) {
            OrcHeroModel attackerModel = attackerCtrl.heroModel;
            int attackerProtoId = attackerModel.id;

            OrcHeroBean heroDto = attackerCtrl.heroBean;
            attackerAttack = heroDto.attack;
            attackerMagic = heroDto.magic;
            attackerCrit = heroDto.physicalCrit;
        } else {
            MonsterModel monsterModel = attackerCtrl.monsterModel;
            attackerAttack = monsterModel.attack;
            attackerMagic = monsterModel.magic;
            attackerCrit = monsterModel.physicalcrit;
        }

        //buff
        foreach (OrcBuffBase tempBuff in attackerCtrl.buffList) {
            if (tempBuff is PropertyBuff) {
                List<AttributeBuffBean> propertyBuffBeanList = ((PropertyBuff)tempBuff).getBuff();
                foreach (AttributeBuffBean attributeBuffBean in propertyBuffBeanList) {
                    if (attributeBuffBean.propertyType == 1) {
                        attackerAttack *= attributeBuffBean.value;
                    } else if (attributeBuffBean.propertyType == 2) {
                        attackerMagic *= attributeBuffBean.value;
                    } else if (attributeBuffBean.propertyType == 5) {
                        attackerCrit *= attributeBuffBean.value;
                    }
                }
            }
        }

        // Penetration comes only from heroBean. A controller without one starts at 0 and can gain
        // penetration only from flat type 15 buffs.
        float attackerArPenetrate = 0f;
        if (attackerCtrl.heroBean != null) {
            attackerArPenetrate = attackerCtrl.heroBean.arPenetrate;
        }

        //buff装备技能buff等
        foreach (Buff4Skill buff4Skill in attackerCtrl.buffSkillList) {
            if (buff4Skill.type == 3) {
                if (buff4Skill.is_percent) {
                    attackerAttack *= (1f + buff4Skill.value);
                } else {
                    attackerAttack += buff4Skill.value;
                }
            } else if (buff4Skill.type == 5) {
                if (buff4Skill.is_percent) {
                    attackerMagic *= (1f + buff4Skill.value);
                } else {
                    attackerMagic += buff4Skill.value;
                }
            } else if (buff4Skill.type == 2) {
                if (!buff4Skill.is_percent) {
                    attackerCrit += buff4Skill.value;
                }
            } else if (buff4Skill.type == 15) {
                if (!buff4Skill.is_percent) {
                    attackerArPenetrate += buff4Skill.value;
                }
            }
        }


        float attackeeArmor = 0f, attakcerMagicResistance = 0f;
        int attackeeLevel = 1;

        if (attackeeCtrl.monsterModel.id == 0) {
            OrcHeroBean heroBean = attackeeCtrl.heroBean;
            attackeeArmor = heroBean.armor;
            attakcerMagicResistance = heroBean.magicResistance;

            // The defender's level comes from its own HeroCore, an enemy hero's too.
            HeroCore heroCore = attackeeCtrl.heroCore;
            attackeeLevel = heroCore.mLevel;


        } else {


            MonsterModel monsterModel = attackeeCtrl.monsterModel;
            attackeeArmor = monsterModel.armor;
            attakcerMagicResistance = monsterModel.resistance;
            attackeeLevel = monsterModel.lv;
        }

        //buff
        foreach (OrcBuffBase tempBuff in attackeeCtrl.buffList) {
            if (tempBuff is PropertyBuff) {
                List<AttributeBuffBean> propertyBuffBeanList = ((PropertyBuff)tempBuff).getBuff();
                foreach (AttributeBuffBean attributeBuffBean in propertyBuffBeanList) {
                    if (attributeBuffBean.propertyType == 3) {
                        attackeeArmor *= attributeBuffBean.value;
                    } else if (attributeBuffBean.propertyType == 4) {
                        attakcerMagicResistance *= attributeBuffBean.value;
                    }
                }
            }
        }

        //buff装备技能buff等
        foreach (Buff4Skill buff4Skill in attackeeCtrl.buffSkillList) {
            // On the defender, type 11 changes armor and type 12 changes magic resistance, as 1 +
            // value for percent or as a flat addition.
            if (buff4Skill.type == 11) {
                if (buff4Skill.is_percent) {
                    attackeeArmor *= (1f + buff4Skill.value);
                } else {
                    attackeeArmor += buff4Skill.value;
                }
            } else if (buff4Skill.type == 12) {
                if (buff4Skill.is_percent) {
                    attakcerMagicResistance *= (1f + buff4Skill.value);
                } else {
                    attakcerMagicResistance += buff4Skill.value;
                }
            }
        }



        // The crit rate is the attacker's crit divided by the BattleRatio value for the defender's
        // level, plus the sum of percent type 2 buffs. For example, crit 200 with ratio 1000 and a
        // 0.05 buff gives 0.25.
        float dis = CTable<int, BattleRatioModel, BattleRatioList>.Find(attackeeLevel).value;
        float critRate = attackerCrit / dis;
        float critBuffAddon = getCritBuffAddonPercent(attackerCtrl);
        critRate += critBuffAddon;

        float missRate = 0f;
        bool isPhysical = true;
        // attack_type 1 or 3 is physical and can crit for double damage. 2 or 4 is magic and has
        // no crit roll. Any other type leaves damage at 0 before the additive buffs, with
        // isPhysical still true.
        if (skillModel.attack_type == 1 || skillModel.attack_type == 3) {
            if (UnityEngine.Random.Range(0f, 1f) < missRate) {
                damage = 0f;
                retValue.miss = true;
            } else {
                damage = normalAttack(addedDamage + attackerAttack, attackeeArmor, attackerArPenetrate);
                lj1(true, addedDamage, attackerAttack, attackeeArmor, attackerArPenetrate, damage);
                //暴击
                if (UnityEngine.Random.Range(0f, 1f) < critRate) {
                    damage *= 2;
                    retValue.crit = true;
                }
            }

        } else if (skillModel.attack_type == 2 || skillModel.attack_type == 4) {
            isPhysical = false;
            damage = magicAttack(addedDamage + attackerMagic, attakcerMagicResistance);
            lj2(addedDamage, attackerMagic, attakcerMagicResistance, damage);

        }

        float attackerDamageRate = attackerCtrl.getDamageRate();



        damage *= attackerDamageRate;

        //被攻击方开始计算 
        foreach (Buff4Skill buff4Skill in attackeeCtrl.buffSkillList) {
            if (buff4Skill.type == 7) {
                if (buff4Skill.is_percent) {
                    damage *= (1f + buff4Skill.value);
                } else {
                    damage += buff4Skill.value;
                }

                continue;
            }

            if (buff4Skill.type == 6) {
                if (skillModel.attack_type == 1 || skillModel.attack_type == 3) {
                    if (buff4Skill.is_percent) {
                        damage *= (1f + buff4Skill.value);
                    } else {
                        damage += buff4Skill.value;
                    }
                }
                continue;
            }
        }

        // Attacker type 10 boosts magic hits. Type 14 adds to physical hits either a flat amount
        // or a share of the defender's max HP; for example, 0.05 of 20000 is 1000. In scene 101
        // that bonus is capped at 1000.
        foreach (Buff4Skill buff4Skill in attackerCtrl.buffSkillList) {
            if (buff4Skill.type == 10) {
                if (skillModel.attack_type == 2 || skillModel.attack_type == 4) {
                    if (buff4Skill.is_percent) {
                        damage *= (1f + buff4Skill.value);
                    } else {
                        damage += buff4Skill.value;
                    }

                    continue;
                }
            }

            if (buff4Skill.type == 14) {
                if (skillModel.attack_type == 1 || skillModel.attack_type == 3) {
                    float needValue = 0f;
                    if (buff4Skill.is_percent) {
                        needValue = attackeeCtrl.getMaxHp() * buff4Skill.value;
                    } else {
                        needValue = buff4Skill.value;
                    }

                    if (SingletonUnity<LongExistManager>.Instance.getSceneId() == 101) {
                        needValue = needValue > 1000 ? 1000 : needValue;
                    }


                    damage += needValue;
                    continue;
                }
            }
        }

        // hurt_reduce is per mille. For example, 250 keeps 750/1000, so damage 400 becomes 300.
        // Zero or a negative value changes nothing.
        if (attackeeCtrl.heroBean != null) {
            int hurtReduce = attackeeCtrl.heroBean.hurt_reduce;
            if (hurtReduce > 0) {
                damage *= (1f * (1000 - hurtReduce) / 1000);
            }
        }

        // A damage rate of 200 or more sets the crit flag even when the roll failed or the hit was
        // magic.
        if (attackerDamageRate >= 200) {
            retValue.crit = true;
        }

        // The ±10% spread applies after all multipliers and before absorb and immunity buffs see
        // the value. For example, 300 lands between 270 and 330.
        retValue.damage = damage * (1f + UnityEngine.Random.Range(-0.1f, 0.1f));

        // Each absorb or immunity buff, in list order, receives the damage left by the one before
        // it.
        foreach (OrcBuffBase buffBase in attackeeCtrl.buffList) {
            if (buffBase is AbsorbDamageBuff) {
                retValue.damage = ((AbsorbDamageBuff)buffBase).doAbsorb(retValue.damage, isPhysical);
            } else if (buffBase is ImmunityDamageTimeBuff) {
                retValue.damage = ((ImmunityDamageTimeBuff)buffBase).doAction(retValue.damage, isPhysical);
            } else if (buffBase is ImmunityDamageAndHurtBuff) {
                retValue.damage = ((ImmunityDamageAndHurtBuff)buffBase).doAction(retValue.damage, attackerCtrl.gameObject);
            }
        }


        // Skill-specific scaling runs last, so it also scales whatever the absorb and immunity
        // buffs let through.
        retValue.damage = skillSpecialDamage(retValue.damage, attackerCtrl, skillModel);

        return retValue;
    }

    //技能做一些特殊计算
    public static float skillSpecialDamage(float oldDamage, VoStatusControll attackerCtrl, OrcSkillModel skillModel) {
        if (skillModel.id == 10051) {
            float hpPercent = 1f * attackerCtrl.myHp / attackerCtrl.getMaxHp();
            return (2 - hpPercent) * oldDamage;
        }

        return oldDamage;
    }

    /// <summary>
    /// Both wrappers pass their arguments straight to the native imports, and the result is
    /// whatever those return.
    /// </summary>
    public static float normalAttack(float attack, float armor, float arPenetrate) {
        return t1(attack, armor, arPenetrate);
    }

    public static float magicAttack(float magicStrength, float magicDefence) {
        return t2(magicStrength, magicDefence);
    }

    /// <summary>
    /// The heal is (magic + init_heal + (skillLevel - 1) * level_heal), raised by healAddon per
    /// mille and then truncated. For example, magic 100, init_heal 50, level_heal 20 and level 3
    /// give 190, and healAddon 200 makes that 228. Monsters get no addon.
    /// </summary>
    public static int healCalc(VoStatusControll attackerCtrl, OrcSkillModel skillModel, int skillLevel) {
        float magic = 0f;
        int healAddon = 0;
        if (attackerCtrl.monsterModel.id == 0) {
            OrcHeroModel orcHeroModel = attackerCtrl.heroModel;
            int heroProtoId = orcHeroModel.id;
            OrcHeroBean heroBean = attackerCtrl.heroBean;

            magic = heroBean.magic;
            healAddon = heroBean.healAddon;
        } else {
            MonsterModel monsterModel = attackerCtrl.monsterModel;
            magic = monsterModel.magic;
        }


        float heal = (magic + skillModel.init_heal + (skillLevel - 1) * skillModel.level_heal) * (1 + healAddon / 1000f);

        return (int)heal;
    }

    /// <summary>
    /// For heroes, the life-steal percent is blood + level_blood * (level - 1); for example, 5 + 1
    /// * 10 gives 15% at level 11. heroBean.blood adds per mille on top, so 50 adds 5%, and 1000
    /// damage then returns 200. The monster branch leaves the level part at 0.
    /// </summary>
    public static float bloodGet(VoStatusControll attackerCtrl, float damageVal) {
        float lv = 0f;
        if (attackerCtrl.monsterModel.id == 0) {
            OrcHeroModel attackerModel = attackerCtrl.heroModel;
            HeroCore hc = attackerCtrl.heroCore;
            int attackerLv = hc.mLevel;
            lv = attackerModel.blood + attackerModel.level_blood * (attackerLv - 1);
        } else {
            MonsterModel monsterModel = attackerCtrl.monsterModel;

        }

        float buffBloodPercent = 0;


        if (attackerCtrl.heroBean != null) {
            int tempEffectValue = attackerCtrl.heroBean.blood;
            if (tempEffectValue > 0) {
                buffBloodPercent = 1f * tempEffectValue / 1000;
            }
        }

        return (lv / 100 + buffBloodPercent) * damageVal;
    }

    /// <summary>
    /// A defender below the skill level is always hit. Otherwise the chance is 1 - (gap + 4)^2 /
    /// 100: equal levels give 0.84, a gap of 2 gives 0.64, a gap of 6 gives 0, and larger gaps give
    /// negative values.
    /// </summary>
    public static float yunHitRate(int skillLevel, int attackeeLevel) {
        if (attackeeLevel < skillLevel) {
            return 1f;
        }

        int dLv = attackeeLevel - skillLevel + 4;
        float ratio = 1f - dLv * dLv / 100f;

        return ratio;
    }


    /// <summary>
    /// Only skills 10081 and 10082 can cast more than once. A first roll under rate/3 percent gives
    /// 3 casts; otherwise a fresh roll under rate percent gives 2. For example, 10081 at level 10
    /// has rate 35, so about 11.7% of calls give three casts and 35% of the rest give two.
    /// </summary>
    public static int isMultiCast(int skillId, int skillLevel) {
        float rate = 0;

        if (skillId == 10081) {
            rate = 30 + skillLevel * 0.5f;
        } else if (skillId == 10082) {
            rate = 10 + skillLevel * 0.3f;
        } else {
            return 1;
        }

        if (UnityEngine.Random.Range(0f, 100f) < rate / 3) {
            return 3;
        }

        if (UnityEngine.Random.Range(0f, 100f) < rate) {
            return 2;
        }

        return 1;
    }

    /// <summary>
    /// Sums only the percent type 2 skill buffs. These add straight to the crit rate, while flat
    /// type 2 values were already added to raw crit in attack.
    /// </summary>
    private static float getCritBuffAddonPercent(VoStatusControll attackerCtrl) {
        float addonPercent = 0f;

        List<Buff4Skill> bList = attackerCtrl.buffSkillList;
        foreach (Buff4Skill b in bList) {
            if (b.type == 2 && b.is_percent) {
                addonPercent += b.value;
            }
        }

        return addonPercent;
    }


    //战斗运算验证
    private static void lj1(bool b, float addedDamage, float attackerAttack, float attackeeArmor, float existArpenetrate, float retDamage) {
        if (SingletonUnity<LongExistManager>.Instance.getSceneId() != 104 && SingletonUnity<LongExistManager>.Instance.getSceneId() != 105) {
            return;
        }

        if (SingletonUnity<LongExistManager>.Instance.t1.rand_battle_id == 0 && retDamage > 0) {
            BeanAttack1 vs1 = new BeanAttack1();
            vs1.rand_battle_id = SingletonUnity<LongExistManager>.Instance.T;
            vs1.is_physical = true;
            vs1.added_damage = addedDamage;
            vs1.attacker_attack = attackerAttack;
            vs1.attackee_armor = attackeeArmor;
            vs1.armor_through = existArpenetrate;
            vs1.end_value = retDamage;
            SingletonUnity<LongExistManager>.Instance.t1 = vs1;
        }
    }

    //战斗运算验证
    private static void lj2(float addedDamage, float attackerMagicStrength, float attackeeMagicDefence, float retDamage) {
        if (SingletonUnity<LongExistManager>.Instance.getSceneId() != 104 && SingletonUnity<LongExistManager>.Instance.getSceneId() != 105) {
            return;
        }

        if (SingletonUnity<LongExistManager>.Instance.t1.rand_battle_id == 0 && retDamage > 0) {
            BeanAttack1 vs1 = new BeanAttack1();
            vs1.rand_battle_id = SingletonUnity<LongExistManager>.Instance.T;
            vs1.is_physical = false;
            vs1.added_damage = addedDamage;
            vs1.attacker_magic = attackerMagicStrength;
            vs1.attackee_magic_defence = attackeeMagicDefence;
            vs1.end_value = retDamage;
            SingletonUnity<LongExistManager>.Instance.t1 = vs1;
        }
    }
}
