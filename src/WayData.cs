/*
 * A ScriptableObject that holds the named PointList paths loaded from the "WayData" table
 * resource. Instance lazily builds one object, whose constructor copies the loaded list and fills
 * the static Table by name. Find uses that Table. ContainsKey and GetModel scan this object's list
 * in order instead.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WayData : ScriptableObject, IData, System.ICloneable
{
	protected WayData() 
	{
		WayData data = DataLoader.Instance.GetTableRes ("WayData") as WayData;
		list = data.list;
		for (int i = 0; i < list.Count; i++) {
			// When two lists have the same name, the first one stays in Table and the later one is
			// logged as an error.
			if(!Table.ContainsKey(list[i].name))
			{
				Table.Add(list[i].name, list[i]);
			}
			else {
				Debug.LogError("Some list has in dic, Error string : " + list[i].name);
			}
		}
	}
	
	public WayData(string name)
	{
	}

	public static Dictionary<string, PointList> Table = new Dictionary<string, PointList> ();

	public static WayData _Instace = null;
	public static WayData Instance {
		get {
			if (_Instace == null) {
				_Instace = new WayData();
			}
			return _Instace;
		}
	}
	
	public bool ContainsKey(string key)
	{
		for (int i = 0; i < list.Count; i ++) {
			if (list [i].name == key) {
				return true;
			}
		}
		
		return false;
	}
	
	public PointList GetModel(string key)
	{
		for (int i = 0; i < list.Count; i ++) {
			if (list [i].name == key) {
				return list [i];
			}
		}
		
		return null;
	}
	
	
	public virtual void Add(object data)
	{
		this.list.Add((PointList)data);
	}
	
	/// <summary>
	/// Returns null and logs a warning when the name is missing.
	/// </summary>
	public static PointList Find(string name)
	{
		PointList sInfo;
		if(Table.TryGetValue(name, out sInfo))
		{
			return sInfo;
		}
		
		Debug.LogWarning(typeof(PointList).ToString() + " item not find, id:"+ name);
		return null;
	}

	public object Clone()
	{
		// The copy is shallow, and the new list is replaced right away, so the clone and this
		// object share one list.
		WayData data = (WayData)MemberwiseClone ();
		data.list = new List<PointList>();
		data.list = this.list;
		return data;
	}

	public List<PointList> list = new List<PointList>();
}
