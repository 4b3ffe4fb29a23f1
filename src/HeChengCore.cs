using System.Collections.Generic;

/// <summary>
/// The synthesis tree built from the HeCheng table (HeChengCTable, read by GameStatus.Init): a row with
/// materials is an item made from them; a row without, or a material with no row, is a NoNode item.
/// Built on first use.
/// </summary>
public class HeChengCore : Singleton<HeChengCore>
{
    /// <summary>
    /// The item table's type of equipment (装备).
    /// </summary>
    public const int EQUIP_ITEM_TYPE = 9;

    private Dictionary<int, HeChengData> _dataDic;
    // material id -> the ids of the items made from it, in table order
    private Dictionary<int, List<int>> _materialMap;
    private List<ItemsModel> _equipData;

    /// <summary>
    /// The equipment that can be made, in table order (the catalogue, 图鉴).
    /// </summary>
    public List<ItemsModel> equipData
    {
        get
        {
            Build();
            return _equipData;
        }
    }

    /// <summary>
    /// The item's place in the tree, or null when no row makes it or uses it.
    /// </summary>
    public HeChengData GetData(int id)
    {
        Build();
        HeChengData data;
        return _dataDic.TryGetValue(id, out data) ? data : null;
    }

    /// <summary>
    /// Some item is made from this one.
    /// </summary>
    public bool FindMaterial(int id)
    {
        Build();
        return _materialMap.ContainsKey(id);
    }

    /// <summary>
    /// The items made from this one (empty when none).
    /// </summary>
    public List<int> FindMaterialMap(int id)
    {
        Build();
        List<int> list;
        return _materialMap.TryGetValue(id, out list) ? new List<int>(list) : new List<int>();
    }

    private void Build()
    {
        if (_dataDic != null) return;
        _dataDic = new Dictionary<int, HeChengData>();
        _materialMap = new Dictionary<int, List<int>>();
        _equipData = new List<ItemsModel>();

        List<HeChengModel> rows = CTable<int, HeChengModel, HeChengList>.list;
        if (rows == null) rows = new List<HeChengModel>();
        for (int i = 0; i < rows.Count; i++)
        {
            if (_dataDic.ContainsKey(rows[i].id)) continue;
            HeChengData data = new HeChengData(rows[i]);
            _dataDic.Add(rows[i].id, data);
            for (int j = 0; j < data.materialList.Count; j++)
            {
                int materialId = data.materialList[j];
                if (!_materialMap.ContainsKey(materialId)) _materialMap.Add(materialId, new List<int>());
                _materialMap[materialId].Add(rows[i].id);
            }
            if (data.HeChengType == HeChengType.HasNode)
            {
                ItemsModel item = CTable<int, ItemsModel, ItemsList>.Find(rows[i].id);
                if (item.id == rows[i].id && item.type == EQUIP_ITEM_TYPE) _equipData.Add(item);
            }
        }
        // A material with no row of its own is a NoNode item with no known source.
        foreach (int materialId in _materialMap.Keys)
        {
            if (_dataDic.ContainsKey(materialId)) continue;
            HeChengModel model = new HeChengModel();
            model.id = materialId;
            model.items_id = string.Empty;
            model.stage = string.Empty;
            _dataDic.Add(materialId, new HeChengData(model));
        }
    }

    public override void Clear()
    {
        _dataDic = null;
        _materialMap = null;
        _equipData = null;
    }
}
