/*
 * Loads the Model table rows into list and maps each unique int id to its row in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class ModelList : AssetList<ModelModel>
{
	public ModelList()
	{
		
	}
}
public partial class ModelCTable : CTable<int, ModelModel, ModelList>
{
	public static void Init()
	{
		TableName = "Model";
		list = (DataLoader.Instance.GetTable(TableName) as ModelList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// With ids 6, 6, 6, table keeps the first row and two errors are logged.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("ModelCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
