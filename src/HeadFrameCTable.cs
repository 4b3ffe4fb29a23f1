/*
 * Loads the HeadFrame rows into list and maps each distinct int id to its row in table.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class HeadFrameList : AssetList<HeadFrameModel>
{
	public HeadFrameList()
	{
		
	}
}
public partial class HeadFrameCTable : CTable<int, HeadFrameModel, HeadFrameList>
{
	public static void Init()
	{
		TableName = "HeadFrame";
		list = (DataLoader.Instance.GetTable(TableName) as HeadFrameList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// A duplicate id writes an error to the Unity log and is skipped, so Init keeps going.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("HeadFrameCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
