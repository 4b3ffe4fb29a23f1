using UnityEngine;
using System.Collections.Generic;

public class ECMathf
{
	/// <summary>
	/// IsReach counts two points as coincident only when they are strictly closer than this many
	/// units.
	/// </summary>
	public static readonly float MineDistance = 0.01f;

	/// <summary>
	/// 计算方向上的距离
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name="APoint">A position.</param>
	public static float DistanceDirection(Vector3 vector,Vector3 APoint,Vector3 BPoint)
	{
		// Both points are projected onto vector, so only separation along that axis counts. If
		// vector is not unit length the result scales with it. Example: vector (1,0,0), A (3,5,0),
		// B (1,9,0) gives 2.
		float distanceA = Vector3.Dot(vector,APoint);
		float distanceB = Vector3.Dot(vector,BPoint);

		return Mathf.Abs(distanceA - distanceB);
	}

	/// <summary>
	/// 计算物体之间的距离
	/// </summary>
	public static float Distance(Transform tranA,Vector3 vecB)
	{
		return Vector3.Distance(tranA.position,vecB) ;
	}
	public static float Distance(Transform tranA,Transform tranB)
	{
		return Vector3.Distance(tranA.position,tranB.position);
	}

	/// <summary>
	/// 一维距离计算方法
	/// </summary>
	/// <returns>The distance.</returns>
	/// <param name="A">player.</param>
	/// <param name="B">enemy.</param>
	public static float Distance(float A,float B)
	{
		return Mathf.Abs(A - B);
	}
	
	/// <summary>
	/// 确定位置重合方法
	/// </summary>
	public static bool IsReach(Transform tranA,Transform tranB)
	{
		return IsReach(tranA.position,tranB.position);
	}
	public static bool IsReach(Vector3 PosA,Vector3 PosB)
	{
		return Vector3.Distance(PosA,PosB) < MineDistance;
	}

	/// <summary>
	/// 返回不同随机掉落几率
	/// </summary>
	/// <returns>The percent count.</returns>
	/// <param name="stageCount">随机筛子的阶梯.</param>
	/// <param name="totals">总几率基数.</param>
	public static List<int> GetPercentCount(int stageCount,int totals)
	{
		List<int> list = new List<int>();
		int random = 0;
		int surplus = totals;

		// Each draw takes 0..surplus inclusive from what is left. Once surplus reaches zero, every
		// remaining pass adds -1. Example: stageCount 3, totals 10, draws 4 then 6 gives
		// [4,6,-1].
		for (int i=0; i<stageCount-1; i++) 
		{
			if(surplus <= 0)
			{
				list.Add(-1);
				continue;
			}
			random = UnityEngine.Random.Range(0,surplus+1);
			list.Add(random);
			surplus-=random;
		}

		if(surplus > 0)
			list.Add(surplus);
		else
			list.Add(-1);

		return list;
	}



	/// <summary>
	/// 判断自己是否在main的正方向或在反方向
	/// </summary>
	public static bool FrontBackForOneVector(Vector3 vector,Vector3 APoint,Vector3 BPoint)
	{
		float distanceA = Vector3.Dot(vector,APoint);
		float distanceB = Vector3.Dot(vector,BPoint);

		// True when A lies before B along vector. Equal projections give false.
		if(distanceA < distanceB)
			return true;//这个优先级越大

		return false;
	}

	/// <summary>
	/// Points to vector.
	/// 点到向量之间的最短距离
	/// </summary>
	/// <returns>The point to vector.</returns>
	/// <param name="pointA">Point a.</param>
	/// <param name="pointB">Point b.</param>
	/// <param name="direction">Direction.</param>
	public static float PointToVector(Vector3 pointA,Vector3 pointB,Vector3 direction)
	{
		// Only the length of A−B along the direction line is returned. The sign of direction does
		// not change the result.
		Vector3 vec = Vector3.Project(pointA-pointB,-direction);
		return Vector3.Distance(vec,Vector3.zero);
	}

}
