using System.Collections.Generic;

/// <summary>
/// One item of the synthesis (合成) tree. A HasNode item is made from materialList, needing
/// composeNumDic[id] of each; a NoNode item is made from nothing and is found in the stages of
/// stageList.
/// </summary>
public class HeChengData
{
    public HeChengModel model;
    public HeChengType HeChengType = HeChengType.None;
    /// <summary>
    /// The material ids, each once, in the row's order.
    /// </summary>
    public List<int> materialList = new List<int>();
    /// <summary>
    /// How many of each material one synthesis takes.
    /// </summary>
    public Dictionary<int, int> composeNumDic = new Dictionary<int, int>();
    /// <summary>
    /// The stages where the item drops.
    /// </summary>
    public List<int> stageList = new List<int>();

    public HeChengData(HeChengModel heChengModel)
    {
        model = heChengModel;
        // items_id: "id|count" entries; numbers are read in id, count pairs.
        List<string> entries = CFTools.GetList(model.items_id);
        for (int i = 0; i < entries.Count; i++)
        {
            List<int> numbers = CFTools.AddIntList(entries[i], '|');
            for (int j = 0; j + 1 < numbers.Count; j += 2)
            {
                AddMaterial(numbers[j], numbers[j + 1]);
            }
        }
        stageList = CFTools.AddIntList(model.stage, '|');
        HeChengType = materialList.Count > 0 ? HeChengType.HasNode : HeChengType.NoNode;
    }

    private void AddMaterial(int id, int count)
    {
        if (composeNumDic.ContainsKey(id))
        {
            composeNumDic[id] += count;
            return;
        }
        materialList.Add(id);
        composeNumDic.Add(id, count);
    }

    /// <summary>
    /// The bag holds enough of every material for one synthesis now (gold is checked apart).
    /// </summary>
    public bool CanHeCheng
    {
        get
        {
            if (HeChengType != HeChengType.HasNode) return false;
            for (int i = 0; i < materialList.Count; i++)
            {
                int id = materialList[i];
                if (!NetData.mPlayerData.itemMap.TryGetValue(id, out var have) || have.count < composeNumDic[id])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
