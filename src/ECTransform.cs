using UnityEngine;

/// <summary>
/// Sets one component of a transform's position or rotation and keeps the others.
/// </summary>
public class ECTransform
{
	/// <summary>
	/// 设置世界坐标x
	/// </summary>
	public static void SetX(Transform tran, float x)
	{
		Vector3 pos = tran.position;
		pos.x = x;
		tran.position = pos;
	}

	/// <summary>
	/// 设置世界坐标y
	/// </summary>
	public static void SetY(Transform tran, float y)
	{
		Vector3 pos = tran.position;
		pos.y = y;
		tran.position = pos;
	}

	/// <summary>
	/// 设置y轴角度
	/// </summary>
	public static void SetAngleY(Transform tran, float angleY)
	{
		Vector3 angle = tran.eulerAngles;
		angle.y = angleY;
		tran.eulerAngles = angle;
	}
}
