/*
 * Wraps one item table row, copying its 24 stat fields into a dictionary keyed by AttributeType.
 * Callers read that dictionary through GetAttributeList and GetAttributeValue. IsFragment and
 * IsScroll classify the item by its numeric type. UpdateHeCheng walks the HeChengCore recipe tree
 * for the item against the player's bag. It leaves the visited recipe nodes in heChengStepList and
 * the outcome in HeChengStatus; both keep their last values until the next successful call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.question;

/// <summary>
/// ItemsTableData.cs
/// Des:道具数据表
/// </summary>

public class ItemsTableData
{
    public ItemsModel items;
    /// <summary>
    /// Holds every one of the 24 stats, including zero ones, so lookups for listed types always
    /// find a key.
    /// </summary>
    public Dictionary<AttributeType, float> attribute = new Dictionary<AttributeType, float>();

    public ItemsTableData(int id)
    {
        items = CTable<int, ItemsModel, ItemsList>.Find(id);
        // Rows of type 15 store stats in thousandths, so they are scaled down; every other type is
        // copied as stored.
        if (items.type == 15)
        {
            // Example: a stored power of 250 becomes 0.25 here.
            attribute.Add(AttributeType.Power, items.power / 1000f);
            attribute.Add(AttributeType.Intelligence, items.intelligence / 1000f);
            attribute.Add(AttributeType.Agile, items.agile / 1000f);
            attribute.Add(AttributeType.Hp, items.hp / 1000f);
            attribute.Add(AttributeType.Attack, items.attack / 1000f);
            attribute.Add(AttributeType.Magic, items.magic / 1000f);
            attribute.Add(AttributeType.Armor, items.armor / 1000f);
            attribute.Add(AttributeType.Resistance, items.resistance / 1000f);
            attribute.Add(AttributeType.Physicalcrit, items.physicalcrit / 1000f);
            attribute.Add(AttributeType.Magiccrit, items.magiccrit / 1000f);
            attribute.Add(AttributeType.Hp_recovery, items.hpRecovery / 1000f);
            attribute.Add(AttributeType.En_recovery, items.enRecovery / 1000f);
            attribute.Add(AttributeType.Ar_penetration, items.arPenetration / 1000f);
            attribute.Add(AttributeType.Re_penetration, items.rePenetration / 1000f);
            attribute.Add(AttributeType.Hit, items.hit / 1000f);
            attribute.Add(AttributeType.Dodge, items.dodge / 1000f);
            attribute.Add(AttributeType.Blood, items.blood / 1000f);
            attribute.Add(AttributeType.Treatment, items.treatment / 1000f);
            attribute.Add(AttributeType.En_reduce, items.enReduce / 1000f);
            attribute.Add(AttributeType.attack_speed, items.attack_speed / 1000f);
            attribute.Add(AttributeType.hurt_reduce, items.hurt_reduce / 1000f);
            attribute.Add(AttributeType.init_sp, items.init_sp / 1000f);
            attribute.Add(AttributeType.anti_debuff, items.anti_debuff / 1000f);
            attribute.Add(AttributeType.reduce_debuff, items.reduce_debuff / 1000f);
        }
        else
        {
            attribute.Add(AttributeType.Power, items.power);
            attribute.Add(AttributeType.Intelligence, items.intelligence);
            attribute.Add(AttributeType.Agile, items.agile);
            attribute.Add(AttributeType.Hp, items.hp);
            attribute.Add(AttributeType.Attack, items.attack);
            attribute.Add(AttributeType.Magic, items.magic);
            attribute.Add(AttributeType.Armor, items.armor);
            attribute.Add(AttributeType.Resistance, items.resistance);
            attribute.Add(AttributeType.Physicalcrit, items.physicalcrit);
            attribute.Add(AttributeType.Magiccrit, items.magiccrit);
            attribute.Add(AttributeType.Hp_recovery, items.hpRecovery);
            attribute.Add(AttributeType.En_recovery, items.enRecovery);
            attribute.Add(AttributeType.Ar_penetration, items.arPenetration);
            attribute.Add(AttributeType.Re_penetration, items.rePenetration);
            attribute.Add(AttributeType.Hit, items.hit);
            attribute.Add(AttributeType.Dodge, items.dodge);
            attribute.Add(AttributeType.Blood, items.blood);
            attribute.Add(AttributeType.Treatment, items.treatment);
            attribute.Add(AttributeType.En_reduce, items.enReduce);
            attribute.Add(AttributeType.attack_speed, items.attack_speed);
            attribute.Add(AttributeType.hurt_reduce, items.hurt_reduce);
            attribute.Add(AttributeType.init_sp, items.init_sp);
            attribute.Add(AttributeType.anti_debuff, items.anti_debuff);
            attribute.Add(AttributeType.reduce_debuff, items.reduce_debuff);
        }
    }

    /// <summary>
    /// With the default true, stats at or below zero are skipped, so a row whose only non-zero
    /// stats are hp and armor returns just those two keys, in the dictionary's order.
    /// </summary>
    public List<AttributeType> GetAttributeList(bool noValueIgnore = true)
    {
        List<AttributeType> list = new List<AttributeType>();
        foreach (var item in attribute)
        {
            if (item.Value <= 0 && noValueIgnore)
            {
                continue;
            }
            list.Add(item.Key);
        }
        return list;
    }

    public float GetAttributeValue(AttributeType attributeType)
    {
        // Types absent from the dictionary read as 0 rather than throwing.
        if (!attribute.ContainsKey(attributeType))
        { return 0; }
        return attribute[attributeType];
    }

    /// <summary>
    /// 碎片判断
    /// </summary>
    public bool IsFragment
    {
        get
        {
            // Type 2 counts as both a fragment and a scroll, because IsScroll also accepts it.
            if (items.type == 2 ||
                items.type == 3 ||
                items.type == 10 ||
                items.type == 13 ||
                items.type == 15)
                return true;
            return false;
        }
    }

    /// <summary>
    /// 卷轴判断
    /// </summary>
    public bool IsScroll
    {
        get
        {
            if (items.type == 1 ||
                items.type == 2)
                return true;
            return false;
        }
    }

    HeChengStatus _heChengStatus;
    public HeChengStatus HeChengStatus
    {
        get { return _heChengStatus; }
    }

    /// <summary>
    /// Filled in visit order by CheckHeCheng, starting with this item's own recipe node.
    /// </summary>
    public List<HeChengData> heChengStepList = new List<HeChengData>();
    public void UpdateHeCheng()
    {
        HeChengData data = Singleton<HeChengCore>.Instance.GetData(items.id);
        // With no recipe data the method returns before the reset, so the previous steps and
        // status stay as they were.
        if (null == data) { return; }
        heChengStepList.Clear();
        _heChengStatus = HeChengStatus.None;
        // A NoNode recipe cannot be crafted, so the status stays None and the list stays empty.
        if (data.HeChengType != HeChengType.NoNode)
        {
            CheckHeCheng(data);
        }
    }

    /// <summary>
    /// Checks one recipe node against the bag and recurses into materials that are short by exactly
    /// one but can themselves be crafted. _heChengStatus is shared by the whole recursion and ends
    /// as NoMaterial or Proxy.
    /// </summary>
    void CheckHeCheng(HeChengData heChengData)
    {
        heChengStepList.Add(heChengData);

        List<int> idsHave = new List<int>();
        List<HeChengData> heChengDataNextList = new List<HeChengData>();
        for (int i = 0; i < heChengData.materialList.Count; i++)
        {
            int needKey = heChengData.materialList[i];
            // composeNumDic gives how many of each material this recipe needs.
            int needCount = heChengData.composeNumDic[needKey];
            HeChengData needHeChengData = Singleton<HeChengCore>.Instance.GetData(heChengData.materialList[i]);
            // A material with no recipe data ends the whole check as NoMaterial.
            if (needHeChengData == null)
            {
                _heChengStatus = HeChengStatus.NoMaterial;
                return;
            }
            //需要的材料数量大于拥有的材料数量 且 需要的材料无法合成
            ProtoItemInfo have = null;
            if (NetData.mPlayerData.itemMap.ContainsKey(needKey))
            {
                have = NetData.mPlayerData.itemMap[needKey];
            }
            // Fails when short by more than one, or when a material that cannot be crafted is
            // short at all. Example: need 4, hold 2 fails; need 3, hold 2 passes to the next
            // branch.
            if (have != null && needCount > have.count + 1
                || have == null && needCount > 1
                || needHeChengData.HeChengType == HeChengType.NoNode && have == null
                || needHeChengData.HeChengType == HeChengType.NoNode && have != null && needCount > have.count
            )
            {
                _heChengStatus = HeChengStatus.NoMaterial;
                return;
            }
            else if ((have == null && needCount == 1) || (have != null && needCount == have.count + 1))
            {
                // Short by exactly one and craftable: queued once per material id for a recursive
                // check. Materials already held in full fall through with nothing queued.
                if (!idsHave.Contains(needKey) && needHeChengData.HeChengType != HeChengType.NoNode)
                {
                    //有足够的材料，但需要材料合成后才可以合成
                    heChengDataNextList.Add(needHeChengData);
                    idsHave.Add(needKey);
                }
                continue;
            }
        }
        // Only a NoMaterial left by an earlier sibling's subtree reaches here, because every
        // failure inside the loop returns at once; this keeps that result from becoming Proxy.
        if (_heChengStatus == HeChengStatus.NoMaterial)
        {
            return;
        }
        _heChengStatus = HeChengStatus.Proxy;
        // The step cap stops recursion once more than 100 nodes were visited, so a very deep or
        // self-referencing recipe chain cannot recurse without end.
        for (int i = 0; i < heChengDataNextList.Count && heChengStepList.Count <= 100; i++)
        {
            CheckHeCheng(heChengDataNextList[i]);
        }
        // Going over the cap overrides any success and reports NoMaterial.
        if (heChengStepList.Count > 100)
        {
            _heChengStatus = HeChengStatus.NoMaterial;
            Debug.LogError("HeCheng Node taiduole!");
        }
    }
}
