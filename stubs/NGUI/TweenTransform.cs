// Stand-in for the NGUI interface kit: TweenTransform moves, turns and scales the object from one
// transform's placement to another's.
using UnityEngine;

/// <summary>
/// Blends position, scale and rotation toward to, starting from from or, if null, the placement
/// first sampled.
/// </summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	public bool parentWhenFinished = false;

	Transform mTrans;
	Vector3 mPos;
	Quaternion mRot;
	Vector3 mScale;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (mTrans == null)
		{
			mTrans = transform;
			mPos = mTrans.position;
			mRot = mTrans.rotation;
			mScale = mTrans.localScale;
		}
		if (from != null)
		{
			mTrans.position = from.position * (1f - factor) + to.position * factor;
			mTrans.localScale = from.localScale * (1f - factor) + to.localScale * factor;
			mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
		}
		else
		{
			mTrans.position = mPos * (1f - factor) + to.position * factor;
			mTrans.localScale = mScale * (1f - factor) + to.localScale * factor;
			mTrans.rotation = Quaternion.Slerp(mRot, to.rotation, factor);
		}
		if (parentWhenFinished && isFinished) mTrans.parent = to;
	}
}
