/*
 * A serializable record for one path point: time, position, angle and direction vectors, way type,
 * action name, and a Pos that defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class PointModel : DataBase<PointModel>
{
	public float time;
	public Vector3 position;
	public Vector3 angle;
	public Vector3 direction;
	public Vector3 predirection;
	public WayType type;
	public ACTION_NAME actionName;
	public int Pos = 1;
}
