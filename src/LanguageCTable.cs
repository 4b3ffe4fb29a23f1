/*
 * Loads the Language rows into list and keys table by each row's string id instead of an int.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class LanguageList : AssetList<LanguageModel>
{
	public LanguageList()
	{
		
	}
}
public partial class LanguageCTable : CTable<string, LanguageModel, LanguageList>
{
	public static void Init()
	{
		TableName = "Language";
		list = (DataLoader.Instance.GetTable(TableName) as LanguageList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// String ids are matched by the lookup's key comparison; a repeated id is logged and
			// skipped.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("LanguageCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
