/*
 * Collects what an attribute change needs: the source hero's id, level, type, table id and the
 * result of DictionaryHelper.Copy on its attributes, together with the DetectModel to apply.
 * SetData fills it from the hero's current skill sequence, SetDataWithLevel from an explicit skill
 * level. Both switch to help mode when the model's state is 1 and a helper is found, which sets
 * isHelp, zeroes the skill level and computes helpValue. The mediators then pass the object to
 * HeroCore.ChangeAttribute or DamageTools.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageData
{
    public int heroID;

    public int tableID;

    public AvatarType avatarType;

    public Dictionary<AttributeType, float> attribute;

    public DetectModel detectModel;

    public SBuffModel buffModel;

    /// <summary>
    /// Placeholders until SetData or SetDataWithLevel runs; both overwrite level and priority.
    /// </summary>
    public int level = 5;

    public int priority = 10;

    public float recoverValue;

    public float totalValue;

    public float powerRatio;

    public float upgradeRatio;

    public float additionalRatio;

    public int enemyCount;

    public bool isHelp;

    public float helpValue;

    /// <summary>
    /// -1 means no sending hero; SetData enters the help path only when a real id is given.
    /// </summary>
    public int sendHeroId = -1;

    public LikingModel likingData;

    public bool isNoRepeat;

    public DamageData()
    {
    }

    public void SetReconverValue(float _value)
    {
        // Stored negated: 30 becomes -30.
        this.recoverValue = _value * -1f;
    }

    public void SetHitValue(float _value)
    {
        // Accumulates across calls: hits of 40 and 25 add 65 to whatever was there.
        this.totalValue += _value;
    }

    public void SetData(HeroCore _hero, DetectModel _detect, int useID = -1, int _enemyCount = 0)
    {
        // A null hero leaves every field at its default, including a null attribute dictionary and
        // sendHeroId -1.
        if (_hero == null)
        {
            return;
        }
        this.heroID = _hero.id;
        this.level = _hero.mLevel;
        this.avatarType = _hero.avatarType;
        this.sendHeroId = useID;
        // Players take their table id from heroModel, every other type from monsterModel.
        if (this.avatarType == AvatarType.PLAYER)
        {
            this.tableID = _hero.heroModel.id;
        }
        else
        {
            this.tableID = _hero.monsterModel.id;
        }
        this.attribute = DictionaryHelper.Copy(_hero.attribute);
        // DetectModel is a struct, so this stores a copy; the skill-level changes below never
        // reach the caller's model, and any skillLevel the caller set is replaced by the current
        // sequence level, or 1.
        this.detectModel = _detect;
        this.enemyCount = _enemyCount;
        if (_hero.avatar.squence.Current != null)
        {
            this.detectModel.skillLevel = _hero.avatar.squence.Current.level;
        }
        else
        {
            this.detectModel.skillLevel = 1;
        }
        if (_hero.avatar.squence.Current != null)
        {
            this.priority = _hero.avatar.squence.Current.Priority;
        }
        else
        {
            this.priority = 0;
        }
        // Help path: the helper is the sender's heroModel.helpid as known to BattleHelper, while
        // the liking entry uses the favor level of the hero passed in.
        if (this.detectModel.state == 1 && useID != -1)
        {
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(this.sendHeroId);
            if (heroCore != null)
            {
                HeroCore hero = SingletonUnity<BattleHelper>.Instance.GetHero(heroCore.heroModel.helpid);
                if (hero != null)
                {
                    this.isHelp = true;
                    this.detectModel.skillLevel = 0;
                    LikingModel likingModel = CTable<int, LikingModel, LikingList>.Find(_hero.mFavorLevel);
                    if (this.detectModel.helpAttributeType == AttributeType.None)
                    {
                        // Without a help attribute, helpValue stays 0 although isHelp is already
                        // true.
                        UnityEngine.Debug.LogError("Lose help helpAttributeType");
                    }
                    else
                    {
                        if (this.detectModel.helpfixRatio == 0f)
                        {
                            // 0 is treated as 1, so an unset ratio doesn't zero the product.
                            this.detectModel.helpfixRatio = 1f;
                        }
                        // Example: helper attribute 200, ratio 1, liking effect 1.5 and value 0.4
                        // give 200 * 1 * 1.5 * 0.4 = 120.
                        this.helpValue = hero.attribute[this.detectModel.helpAttributeType] * this.detectModel.helpfixRatio * likingModel.effect * this.detectModel.value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects a non-null _hero; leaves avatarType, tableID and sendHeroId untouched, fixes
    /// priority at 0, and finds the helper through the avatar's help_id in PlayerCore, using that
    /// helper's own favor level.
    /// </summary>
    public void SetDataWithLevel(HeroCore _hero, DetectModel _detect, int _enemyCount = 0, int skillLevel = 1)
    {
        this.heroID = _hero.id;
        this.level = _hero.mLevel;
        this.attribute = DictionaryHelper.Copy(_hero.attribute);
        this.detectModel = _detect;
        this.enemyCount = _enemyCount;
        this.detectModel.skillLevel = skillLevel;
        this.priority = 0;
        if (this.detectModel.state == 1)
        {
            HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(_hero.avatar.help_id);
            if (heroCore != null)
            {
                this.isHelp = true;
                this.detectModel.skillLevel = 0;
                LikingModel likingModel = CTable<int, LikingModel, LikingList>.Find(heroCore.mFavorLevel);
                if (this.detectModel.helpfixRatio == 0f)
                {
                    this.detectModel.helpfixRatio = 1f;
                }
                this.helpValue = heroCore.attribute[this.detectModel.helpAttributeType] * this.detectModel.helpfixRatio * likingModel.effect * this.detectModel.value;
            }
        }
    }
}
