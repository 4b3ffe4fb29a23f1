/*
 * Parses one attribute-change description: a ':'-separated string whose first part holds up to 31
 * comma-separated fields read by position and whose second part is an FxModel. An absent trailing
 * field gets a default, while a field that is present but unparseable becomes 0, because TryParse
 * writes 0 on failure. Enum fields take the parsed integer unchecked. GetString writes the same
 * layout back, and DamageData and the mediators read the result.
 */
using System;
using System.Globalization;
using UnityEngine;

[Serializable]
public struct DetectModel
{
    /// <summary>
    /// Multiplier in DamageData's helpValue product.
    /// </summary>
    public float value;

    public AttributeType attributeType;

    public DetectType detectType;

    public float powerRatio;

    public float upgradeRatio;

    public float additionalRatio;

    public AttributeType absorbAttribute;

    public float absorbRatio;

    /// <summary>
    /// Never 0 straight after parsing; DamageData replaces it with the sequence level, or with 0 on
    /// the help path.
    /// </summary>
    public int skillLevel;

    /// <summary>
    /// 1 selects the help calculation in DamageData and in BuffMediator.SetHelpTime;
    /// DetectionMediator and DetectBuffMediator treat 0 as the caster's own skill and any other
    /// value as help.
    /// </summary>
    public int state;

    /// <summary>
    /// Played by DetectionMediator for each affected target.
    /// </summary>
    public int soundId;

    public int formula;

    public int multiple;

    public int mult_random_min;

    public int mult_random_max;

    public int isHitFly;

    public float flylength;

    public float flyheight;

    public float flyUpgradeRatio;

    public float flyAdditionalRatio;

    /// <summary>
    /// Defaults to 1; DamageData also turns an explicit 0 into 1 before using it.
    /// </summary>
    public float helpfixRatio;

    public float enemycountpercent;

    public float losehppercent;

    public float absorbupgradeRatio;

    public float absorbadditionalRatio;

    public DetectType CrossPhysicAndMagic;

    public float loseMyselfHpPercent;

    /// <summary>
    /// Attribute read from the helper for helpValue; None makes SetData log an error and keep
    /// helpValue at 0.
    /// </summary>
    public AttributeType helpAttributeType;

    /// <summary>
    /// In DetectionMediator, 0 routes help through DamageTools.HelpChangeAtrribute; any other value
    /// writes helpValue into the copied attributes before ChangeAttribute.
    /// </summary>
    public int isAttackHelp;

    public float limitMaxPercent;

    public AttributeValueType attributeValueType;

    public FxModel fxModel;

    public DetectModel(string info)
    {
        // Only the first two ':' parts are used; anything after a second ':' is ignored.
        string[] array = info.Split(new char[]
        {
            ':'
        });
        string[] array2 = new string[1];
        if (array.Length > 0)
        {
            array2 = array[0].Split(new char[]
            {
                ','
            });
        }
        // num is a running field index; each block checks it against the field count before
        // reading, so a short string leaves all later fields at their defaults.
        int num = 0;
        if (num < array2.Length)
        {
            // Floats are read with the invariant culture, so "0.5" parses the same under any
            // device locale.
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.value);
        }
        else
        {
            this.value = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int num2 = 0;
            int.TryParse(array2[num], out num2);
            // The cast accepts any integer, including values the enum doesn't define.
            this.attributeType = (AttributeType)num2;
        }
        else
        {
            this.attributeType = AttributeType.None;
        }
        num++;
        if (num < array2.Length)
        {
            int num3 = 0;
            int.TryParse(array2[num], out num3);
            this.detectType = (DetectType)num3;
        }
        else
        {
            this.detectType = DetectType.Physic;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.powerRatio);
        }
        else
        {
            // Absent gives 1, but a present unparseable field gives 0: "10,1,0,abc" yields
            // powerRatio 0.
            this.powerRatio = 1f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.upgradeRatio);
        }
        else
        {
            this.upgradeRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.additionalRatio);
        }
        else
        {
            this.additionalRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int num4 = 0;
            int.TryParse(array2[num], out num4);
            this.absorbAttribute = (AttributeType)num4;
        }
        else
        {
            this.absorbAttribute = AttributeType.None;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.absorbRatio);
        }
        else
        {
            this.absorbRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.skillLevel);
            // A 0, whether written or left by a failed parse, becomes 1.
            if (this.skillLevel == 0)
            {
                this.skillLevel = 1;
            }
        }
        else
        {
            this.skillLevel = 1;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.state);
        }
        else
        {
            this.state = 0;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.soundId);
        }
        else
        {
            this.soundId = 0;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.formula);
        }
        else
        {
            this.formula = 0;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.multiple);
        }
        else
        {
            this.multiple = 1;
        }
        // Covers parsed values too: "0" or "-3" become 1.
        if (this.multiple <= 0)
        {
            this.multiple = 1;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.mult_random_min);
        }
        else
        {
            // Absent, the random range is min 1 and max 0.
            this.mult_random_min = 1;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.mult_random_max);
        }
        else
        {
            this.mult_random_max = 0;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.isHitFly);
        }
        else
        {
            this.isHitFly = 0;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.flylength);
        }
        else
        {
            this.flylength = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.flyheight);
        }
        else
        {
            this.flyheight = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.flyUpgradeRatio);
        }
        else
        {
            this.flyUpgradeRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.flyAdditionalRatio);
        }
        else
        {
            this.flyAdditionalRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.helpfixRatio);
        }
        else
        {
            this.helpfixRatio = 1f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.enemycountpercent);
        }
        else
        {
            this.enemycountpercent = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.losehppercent);
        }
        else
        {
            this.losehppercent = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.absorbupgradeRatio);
        }
        else
        {
            this.absorbupgradeRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.absorbadditionalRatio);
        }
        else
        {
            this.absorbadditionalRatio = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int num5 = 0;
            int.TryParse(array2[num], out num5);
            this.CrossPhysicAndMagic = (DetectType)num5;
        }
        else
        {
            this.CrossPhysicAndMagic = DetectType.Physic;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.loseMyselfHpPercent);
        }
        else
        {
            this.loseMyselfHpPercent = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int num6 = 0;
            int.TryParse(array2[num], out num6);
            this.helpAttributeType = (AttributeType)num6;
        }
        else
        {
            this.helpAttributeType = AttributeType.None;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.isAttackHelp);
        }
        else
        {
            this.isAttackHelp = 0;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.limitMaxPercent);
        }
        else
        {
            // Absent, the limit defaults to 1 rather than 0.
            this.limitMaxPercent = 1f;
        }
        num++;
        if (num < array2.Length)
        {
            int num7 = 0;
            int.TryParse(array2[num], out num7);
            this.attributeValueType = (AttributeValueType)num7;
        }
        else
        {
            this.attributeValueType = AttributeValueType.Original;
        }
        num++;
        // The fx part follows the first ':'; without one, FxModel gets an empty string.
        if (array.Length > 1)
        {
            this.fxModel = new FxModel(array[1]);
        }
        else
        {
            this.fxModel = new FxModel(string.Empty);
        }
    }

    /// <summary>
    /// Round-trips the constructor's order. Floats use the invariant culture's format, so the
    /// comma split holds in any culture.
    /// </summary>
    public string GetString()
    {
        // Enums are written as integers, which the constructor's int casts read back; a skillLevel
        // of 0, as DamageData sets on its copy, reads back as 1.
        return string.Concat(new string[]
        {
            this.value.ToString(CultureInfo.InvariantCulture),
            ",",
            ((int)this.attributeType).ToString(),
            ",",
            ((int)this.detectType).ToString(),
            ",",
            this.powerRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.upgradeRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.additionalRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            ((int)this.absorbAttribute).ToString(),
            ",",
            this.absorbRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.skillLevel.ToString(),
            ",",
            this.state.ToString(),
            ",",
            this.soundId.ToString(),
            ",",
            this.formula.ToString(),
            ",",
            this.multiple.ToString(),
            ",",
            this.mult_random_min.ToString(),
            ",",
            this.mult_random_max.ToString(),
            ",",
            this.isHitFly.ToString(),
            ",",
            this.flylength.ToString(CultureInfo.InvariantCulture),
            ",",
            this.flyheight.ToString(CultureInfo.InvariantCulture),
            ",",
            this.flyUpgradeRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.flyAdditionalRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.helpfixRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.enemycountpercent.ToString(CultureInfo.InvariantCulture),
            ",",
            this.losehppercent.ToString(CultureInfo.InvariantCulture),
            ",",
            this.absorbupgradeRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.absorbadditionalRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            ((int)this.CrossPhysicAndMagic).ToString(),
            ",",
            this.loseMyselfHpPercent.ToString(CultureInfo.InvariantCulture),
            ",",
            ((int)this.helpAttributeType).ToString(),
            ",",
            this.isAttackHelp.ToString(),
            ",",
            this.limitMaxPercent.ToString(CultureInfo.InvariantCulture),
            ",",
            ((int)this.attributeValueType).ToString(),
            ":",
            this.fxModel.GetString()
        });
    }
}
