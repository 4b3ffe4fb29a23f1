/*
 * A scene marker for one path point that carries its way type, radius, direction, a last-point
 * flag, display colours and a PointModel. Init moves the transform to the model's position and
 * angle.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	public WayType wayType;
	public float radius = 1;
	public Vector3 direction = Vector3.zero;
	public bool isLast;
	public Color colorNull = new Color(1, 1, 1, 0.5f);
	public Color colorFight = new Color(1, 0, 0, 0.5f);
	public Color colorCorner = new Color(0, 1, 0, 0.5f);
	public Color colorFind = Color.yellow;

	public PointModel pointModel = new PointModel();

	public void Init(PointModel _pointModel)
	{
		transform.position = _pointModel.position;
		transform.eulerAngles = _pointModel.angle;
		// The model is kept by reference, so later changes to it, such as the shift in
		// WayInfo.NextPoint, are visible to the caller too.
		pointModel = _pointModel;
	}
}
