// Stand-in for the NGUI interface kit: UIDragScrollView names the scroll view that drags on its object move.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	protected void OnDrag(Vector2 delta)
	{
		if (scrollView != null && enabled) scrollView.MoveRelative(new Vector3(delta.x, delta.y, 0f));
	}
}
