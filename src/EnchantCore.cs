/*
 * Caches enchant attribute data per equipment id. GetEnchantData builds an EnchantData from the
 * enchant table on the first request for an id and returns the cached object after that, so values
 * written by SetAttribute persist for later GetAttribute calls. Each EnchantData seeds two maps
 * from the same table row. modelAttribute keeps the table values, and attribute is the copy that
 * SetValue overwrites.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnchantCore : Singleton<EnchantCore>
{
    /// <summary>
    /// Only holds the most recent lookup result. Callers use the returned object, not this field.
    /// </summary>
    private EnchantData _EnchantData;
    public Dictionary<int, EnchantData> enchantDataDic = new Dictionary<int, EnchantData>();

    public EnchantCore()
    {
    }

    /// <summary>
    /// Looks up the id in the cache and creates and stores an entry on a miss, so each id maps to
    /// one shared EnchantData.
    /// </summary>
    public EnchantData GetEnchantData(int equipId)
    {
        if (!enchantDataDic.ContainsKey(equipId))
        {
            _EnchantData = new EnchantData(equipId);
            enchantDataDic.Add(equipId, _EnchantData);
        }
        else
            _EnchantData = enchantDataDic[equipId];
        return _EnchantData;
    }

    public void SetAttribute(int equipId, AttributeType attributeType, float value)
    {
        EnchantData _EnchantData = GetEnchantData(equipId);
        if(_EnchantData == null){
            return;
        }
        _EnchantData.SetValue(attributeType, value);
    }


    public float GetAttribute(int equipId, AttributeType attributeType)
    {
        
        EnchantData _EnchantData = GetEnchantData(equipId);
        if (_EnchantData == null)
        {
            return 0;
        }
        return _EnchantData.GetValue(attributeType);
    }


    public float GetModelAttribute(int equipId, AttributeType attributeType)
    {
        EnchantData _EnchantData = GetEnchantData(equipId);
        if (_EnchantData == null)
        {
            return 0;
        }
        return _EnchantData.GetModelValue(attributeType);
    }
}


public class EnchantData
{
    public EnchantModel enchant;
    public Dictionary<AttributeType, float> modelAttribute = new Dictionary<AttributeType, float>(); 
    public Dictionary<AttributeType, float> attribute = new Dictionary<AttributeType, float>();
    /// <summary>
    /// Both maps get the same nineteen attribute values from the table row for this id.
    /// </summary>
    public EnchantData(int id)
    {
        enchant = CTable<int, EnchantModel, EnchantList>.Find(id);
        InitDic(AttributeType.Power, enchant.power);
        InitDic(AttributeType.Intelligence, enchant.intelligence);
        InitDic(AttributeType.Agile, enchant.agile);
        InitDic(AttributeType.Hp, enchant.hp);
        InitDic(AttributeType.Attack, enchant.attack);
        InitDic(AttributeType.Magic, enchant.magic);
        InitDic(AttributeType.Armor, enchant.armor);
        InitDic(AttributeType.Resistance, enchant.resistance);
        InitDic(AttributeType.Physicalcrit, enchant.physicalcrit);
        InitDic(AttributeType.Magiccrit, enchant.magiccrit);
        InitDic(AttributeType.Hp_recovery, enchant.hpRecovery);
        InitDic(AttributeType.En_recovery, enchant.enRecovery);
        InitDic(AttributeType.Ar_penetration, enchant.arPenetration);
        InitDic(AttributeType.Re_penetration, enchant.rePenetration);
        InitDic(AttributeType.Hit, enchant.hit);
        InitDic(AttributeType.Dodge, enchant.dodge);
        InitDic(AttributeType.Blood, enchant.blood);
        InitDic(AttributeType.Treatment, enchant.treatment);
        InitDic(AttributeType.En_reduce, enchant.enReduce);
    }
    /// <summary>
    /// If a type is already present, the first value is kept and the later one is ignored.
    /// </summary>
    private void InitDic(AttributeType attributeType, float value)
    {
        if (!modelAttribute.ContainsKey(attributeType))
        {
            modelAttribute.Add(attributeType, value);
        }
        if (!attribute.ContainsKey(attributeType))
        {
            attribute.Add(attributeType, value);
        }

    }
    /// <summary>
    /// Returns the table value for the type, or 0 for a type that was never seeded.
    /// </summary>
    public float GetModelValue(AttributeType attributeType)
    {
        if (modelAttribute.ContainsKey(attributeType))
        {
            return modelAttribute[attributeType];
        }
        return 0;
    }

    public float GetValue(AttributeType attributeType)
    {
        if (attribute.ContainsKey(attributeType))
        {
            return attribute[attributeType];
        }
        return 0;
    }

    /// <summary>
    /// Removing then adding amounts to an overwrite, and it can also add a type that was not
    /// seeded. Returns the stored value.
    /// </summary>
    public float SetValue(AttributeType attributeType, float value)
    {
        if (attribute.ContainsKey(attributeType))
        {
            attribute.Remove(attributeType);
        }
        attribute.Add(attributeType, value);
        return attribute[attributeType];

    }
}
