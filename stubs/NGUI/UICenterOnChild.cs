// Stand-in for the NGUI interface kit: UICenterOnChild moves the scroll view above it so that a child
// sits at the centre of the clipped region, then calls onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	GameObject mCenteredObject;

	/// <summary>Centres the target (a child of this object) in the scroll view's clipped region.</summary>
	public void CenterOn(Transform target)
	{
		if (target == null) return;
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null)
		{
			UIPanel panel = sv.panel;
			Transform pt = sv.transform;
			// The target's position in the scroll view's own space.
			Vector3 p = Vector3.zero;
			for (Transform t = target; t != null && t != pt; t = t.parent)
			{
				Vector3 lp = t.localPosition, s = t.localScale;
				p = new Vector3(lp.x + s.x * p.x, lp.y + s.y * p.y, lp.z + s.z * p.z);
			}
			Vector2 centre = (panel != null) ? panel.clipOffset : Vector2.zero;
			Vector3 offset = new Vector3(p.x - centre.x, p.y - centre.y, 0f);
			if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			else if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
			sv.MoveRelative(-offset);
		}
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
