/*
 * Loads the SkillObjectList asset through DataLoader and indexes its SkillDataBase entries by name
 * into the shared table. Init must run before lookups; a repeated name is logged and the first
 * entry kept.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class SkillObjectList:AssetList<SkillDataBase> 
{
    public SkillObjectList()
    {
        
    }
}

public class SkillActionTable:CTable<string,SkillDataBase,SkillObjectList>
{
    public SkillActionTable()
    {
    }

    public static  void Init()
    {
        TableName = "SkillObjectList";
        list   = ((SkillObjectList)DataLoader.Instance.GetTable(TableName)).list;
    
        for(int i =0 ; i < list.Count; i++)
        {
            if (table.ContainsKey(list[i].name))
            {
                Debug.LogError("SkillObjectList exsit id:" + list[i].name);
            }
            else
            {
                table.Add(list[i].name, list[i]);
            }
        }
    }
}
