// Stand-in for the NGUI interface kit: UIScrollView moves its panel's content by moving the panel against
// its clipping offset; ResetPosition brings it back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragFinished;

	UIPanel mPanel;
	bool mInit = false;
	Vector3 mStartPos;
	Vector2 mStartClip;

	public UIPanel panel
	{
		get
		{
			Init();
			return mPanel;
		}
	}

	void Init()
	{
		if (mInit) return;
		mInit = true;
		mPanel = GetComponent<UIPanel>();
		mStartPos = transform.localPosition;
		mStartClip = (mPanel != null) ? mPanel.clipOffset : Vector2.zero;
	}

	protected void Awake() { Init(); }

	/// <summary>Moves the content by the offset, keeping the clipped region where it is.</summary>
	internal void MoveRelative(Vector3 relative)
	{
		Init();
		transform.localPosition = transform.localPosition + relative;
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			mPanel.clipOffset = co;
		}
	}

	/// <summary>Puts the content back at its starting position (its top, for the content pivot it was laid out with).</summary>
	public void ResetPosition()
	{
		Init();
		transform.localPosition = mStartPos;
		if (mPanel != null) mPanel.clipOffset = mStartClip;
	}
}
