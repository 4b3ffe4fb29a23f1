/*
 * A MonoBehaviour that hands out the point models of its WayPoint list one at a time, in list
 * order, each shifted by this object's world position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WayInfo : MonoBehaviour {
	public List<WayPoint> wayList = new List<WayPoint> ();
	public string name;

	private int currentPoint;
	private int count;

	void Awake()
	{
		currentPoint = 0;
		// The count is fixed in Awake, so WayPoints added later are never returned.
		count = wayList.Count;
	}

	public int GetCountType(WayType wayType)
	{
		int count = 0;
		for(int i = 0;i < wayList.Count; i++)
		{
			if(wayList[i].wayType == wayType)
			{
				count ++;
			}
		}
		return count;
	}

	public PointModel NextPoint()
	{
		// Returns null once every point has been handed out.
		if (currentPoint >= count) {
			Debug.Log("Fight Over !");
			return null;
		}

		PointModel pointModel = wayList [currentPoint].pointModel;
		// Changes the WayPoint's own model in place. A point at (1,0,0) under an object at
		// (10,0,0) becomes (11,0,0), and stays shifted afterwards.
		pointModel.position += transform.position;
		currentPoint ++;

		Debug.Log("Current Point id:" + currentPoint);
		
		return pointModel;
	}
}
