using UnityEngine;

public class ECPhysics
{

	public static readonly float g = 9.86f;

	/// <summary>
	/// 计算线性距离上的时间
	/// </summary>
	/// <returns>The time.</returns>
	/// <param name="A">a.</param>
	/// <param name="B">b.</param>
	/// <param name="speed">Speed.</param>
	public static float LineTime(float A,float B,float speed)
	{
		// A speed of zero gives an infinite float, or NaN when A equals B.
		return ECMathf.Distance(A,B) / speed;
	}

	/// <summary>
	/// 获得贝塞尔曲线的点
	/// </summary>
	/// <returns>The quadratic coordinater.</returns>
	/// <param name="t">T.</param>
	/// <param name="start">Start.</param>
	/// <param name="middle">Middle.</param>
	/// <param name="end">End.</param>
	public static Vector3 GetQuadraticCoordinater(float t,Vector3 start,Vector3 middle,Vector3 end)
	{
		// Quadratic Bezier: t=0 gives start and t=1 gives end. At t=0.5 the weights are 0.25
		// start, 0.5 middle and 0.25 end.
		return Mathf.Pow(1 - t,2) * start + 2 * t * (1-t) * middle + Mathf.Pow(t,2) * end;
	}

}
