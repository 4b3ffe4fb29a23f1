/*
 * Parses one buff description: the string splits on '|' into a comma-separated core of 18 fields
 * read by position, then an FxModel, a DetectModel for the buff's DamageData, a second FxModel and
 * a shield DetectModel. Absent fields and parts get defaults; present fields that fail to parse
 * become 0. DetectModel separates its fx with ':', so a DetectModel string nests inside a '|'
 * part, and BuffSearchDetectModel and DetectBuffModel wrap the whole buff with '@'. GetString
 * writes the same layout back.
 */
using System;
using System.Globalization;
using UnityEngine;

[Serializable]
public struct SBuffModel
{
    public int buffId;

    /// <summary>
    /// BuffMediator.SetHelpTime can replace it with the liking table's time for help buffs.
    /// </summary>
    public float totalTime;

    public float interval;

    public BuffType buffType;

    public BuffTriggerType buffTriggerType;

    public int immunityId;

    public int soundId;

    public DetectType detectType;

    /// <summary>
    /// Kept as the raw field text, so it cannot contain ',' or '|' without shifting every field
    /// after it.
    /// </summary>
    public string buffIcon;

    /// <summary>
    /// 1 makes a missed hit set buffBreak on the caster's current sequence entry in BuffMediator
    /// and BuffSearchDetectMediator.
    /// </summary>
    public int series;

    public int priority;

    public float fixprobability;

    public float additionalRatio;

    public int recoveryState;

    /// <summary>
    /// 1 makes BuffSearchDetectMediator clear the target's control buffs before applying this one.
    /// </summary>
    public int ClearControl;

    /// <summary>
    /// Base of the hit chance BuffMediator computes as caster level * hitUpgradeProbobablity + this
    /// value; absent it is 1, unparseable it is 0.
    /// </summary>
    public float hitFixProbability;

    public float hitUpgradeProbobablity;

    public int buffCount;

    public FxModel fxModel;

    /// <summary>
    /// Source of BuffData.damageData in the mediators.
    /// </summary>
    public DetectModel detectModel;

    public FxModel endFxModel;

    /// <summary>
    /// Source of BuffData.damageShield in the mediators.
    /// </summary>
    public DetectModel detectShield;

    public SBuffModel(string info)
    {
        string[] array = info.Split(new char[]
        {
            '|'
        });
        string[] array2 = new string[1];
        if (array.Length > 0)
        {
            array2 = array[0].Split(new char[]
            {
                ','
            });
        }
        // Same positional reading as DetectModel: num advances once per field, and fewer than 18
        // fields leave the rest at their defaults.
        int num = 0;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.buffId);
        }
        else
        {
            this.buffId = 0;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.totalTime);
        }
        else
        {
            this.totalTime = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.interval);
        }
        else
        {
            this.interval = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int num2 = 0;
            int.TryParse(array2[num], out num2);
            // The cast accepts any integer, including values BuffType doesn't define.
            this.buffType = (BuffType)num2;
        }
        else
        {
            this.buffType = BuffType.None;
        }
        num++;
        if (num < array2.Length)
        {
            int num3 = 0;
            int.TryParse(array2[num], out num3);
            this.buffTriggerType = (BuffTriggerType)num3;
        }
        else
        {
            this.buffTriggerType = BuffTriggerType.None;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.immunityId);
        }
        else
        {
            this.immunityId = 0;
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
            int num4 = 0;
            int.TryParse(array2[num], out num4);
            this.detectType = (DetectType)num4;
        }
        else
        {
            // Defaults to DetectType.None, whereas DetectModel defaults its own detectType to
            // Physic.
            this.detectType = DetectType.None;
        }
        num++;
        if (num < array2.Length)
        {
            this.buffIcon = array2[num];
        }
        else
        {
            this.buffIcon = string.Empty;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.series);
        }
        else
        {
            this.series = 0;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.priority);
        }
        else
        {
            this.priority = 0;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.fixprobability);
        }
        else
        {
            this.fixprobability = 0f;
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
            int.TryParse(array2[num], out this.recoveryState);
        }
        else
        {
            this.recoveryState = 0;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.ClearControl);
        }
        else
        {
            this.ClearControl = 0;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.hitFixProbability);
        }
        else
        {
            this.hitFixProbability = 1f;
        }
        num++;
        if (num < array2.Length)
        {
            float.TryParse(array2[num], NumberStyles.Float, CultureInfo.InvariantCulture, out this.hitUpgradeProbobablity);
        }
        else
        {
            this.hitUpgradeProbobablity = 0f;
        }
        num++;
        if (num < array2.Length)
        {
            int.TryParse(array2[num], out this.buffCount);
        }
        else
        {
            this.buffCount = 0;
        }
        // Each sub-part exists only if enough '|' separators appear: "5,10|fxdata" gives buffId 5,
        // totalTime 10, fxModel from "fxdata", and parses both detect models and the second fx
        // from empty strings.
        if (array.Length > 1)
        {
            this.fxModel = new FxModel(array[1]);
        }
        else
        {
            this.fxModel = new FxModel(string.Empty);
        }
        if (array.Length > 2)
        {
            this.detectModel = new DetectModel(array[2]);
        }
        else
        {
            this.detectModel = new DetectModel(string.Empty);
        }
        if (array.Length > 3)
        {
            this.endFxModel = new FxModel(array[3]);
        }
        else
        {
            this.endFxModel = new FxModel(string.Empty);
        }
        if (array.Length > 4)
        {
            this.detectShield = new DetectModel(array[4]);
        }
        else
        {
            this.detectShield = new DetectModel(string.Empty);
        }
    }

    /// <summary>
    /// Writes the fields in the order the constructor reads them, so output can be parsed back.
    /// Numbers use the invariant culture's format.
    /// </summary>
    public string GetString()
    {
        // string.Concat(object[]) calls ToString on each item; enums are cast to int first so they
        // print as numbers the constructor can read, since a boxed enum prints its name.
        return string.Concat(new object[]
        {
            this.buffId.ToString(),
            ",",
            this.totalTime.ToString(CultureInfo.InvariantCulture),
            ",",
            this.interval.ToString(CultureInfo.InvariantCulture),
            ",",
            (int)this.buffType,
            ",",
            (int)this.buffTriggerType,
            ",",
            this.immunityId,
            ",",
            this.soundId,
            ",",
            (int)this.detectType,
            ",",
            this.buffIcon,
            ",",
            this.series,
            ",",
            this.priority,
            ",",
            this.fixprobability.ToString(CultureInfo.InvariantCulture),
            ",",
            this.additionalRatio.ToString(CultureInfo.InvariantCulture),
            ",",
            this.recoveryState,
            ",",
            this.ClearControl,
            ",",
            this.hitFixProbability.ToString(CultureInfo.InvariantCulture),
            ",",
            this.hitUpgradeProbobablity.ToString(CultureInfo.InvariantCulture),
            ",",
            this.buffCount,
            "|",
            this.fxModel.GetString(),
            "|",
            this.detectModel.GetString(),
            "|",
            this.endFxModel.GetString(),
            "|",
            this.detectShield.GetString()
        });
    }
}
