/*
 * Declares the SystemModule row list; Init loads that asset and indexes its rows by id in the
 * inherited table.
 */
using UnityEngine;

[System.Serializable]
public class SystemModuleList : AssetList<SystemModuleModel>
{
}
public class SystemModuleCTable : CTable<int, SystemModuleModel, SystemModuleList>
{
    public static void Init()
    {
        TableName = "SystemModule";
        list = (DataLoader.Instance.GetTable(TableName) as SystemModuleList).list;
        for (int i = 0; i < list.Count; i++)
        {
            // Because of this check, a repeated id is logged and skipped rather than added again.
            if (table.ContainsKey(list[i].id))
            {
                Debug.LogError("SystemModuleCTable exsit id:" + list[i].id);
                continue;
            }
            table.Add(list[i].id, list[i]);
        }
    }
}
