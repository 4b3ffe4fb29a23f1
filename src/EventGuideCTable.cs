/*
 * Builds the EventGuide lookup: rows go into list and each distinct id is added to table once.
 */
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public partial class EventGuideList : AssetList<EventGuideModel>
{
	public EventGuideList()
	{
		
	}
}
public partial class EventGuideCTable : CTable<int, EventGuideModel, EventGuideList>
{
	public static void Init()
	{
		TableName = "EventGuide";
		list = (DataLoader.Instance.GetTable(TableName) as EventGuideList).list;
		for (int i = 0; i < list.Count; i++)
		{
			// The ContainsKey check comes first because adding an id that is already present would
			// fail.
			if ( table.ContainsKey(list[i].id) ) 
			{
				Debug.LogError("EventGuideCTable exsit id:" + list[i].id);
			}
			else
			{
				table.Add(list[i].id,list[i]);
			}
		}
	}
}
#pragma warning restore 1591
