/*
 * A serializable named list of PointModel entries; WayData indexes these lists by name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PointList
{
	public List<PointModel> list = new List<PointModel> ();
	public string name = string.Empty;
}
