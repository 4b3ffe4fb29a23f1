/*
 * Camera controller built on a state base keyed by WayType. OnBaseAwake binds each WayType to a
 * handler, and each handler installs a per-frame routine (FollowUpdate, FindEventUpdate or
 * FightUpdate). OnEvent either sets a transform to follow or clones a PointModel and dispatches
 * its type. OnEvent(PointModel) must therefore run before OnFindEvent or OnFight read pointModel.
 * Base updates run only while isRun is true, and the handlers share targetPos and the refVec3
 * smoothing velocity.
 */
using UnityEngine;

public class CameraObject : StatusBase<WayType>
{
	public static CameraObject Instance = null;
	public Camera mCamera;
	public float SmoothTime = 5f;
	public float SmoothFight = 2.5f;
	private bool LockRotation = true;
	private PointModel pointModel;
	private Vector3 targetPos, refVec3;
	//FollowSystem
	private Transform tranFollow;
	private Vector3 vecAngle;
	//BIGSKILLFX
	public GameObject obj_bigSkill_Fx;
	public bool isRun = false;

	public Transform tranSceneFollow;
	#region Public Methods
	
	
	public override void OnBaseAwake ()
	{
		base.OnBaseAwake ();
		if(mCamera == null)
		{
			mCamera = Camera.main;
		}
		Instance = this;
		// refVec3 is the velocity that every SmoothDamp call here reads and writes, starting at
		// (1,1,1).
		refVec3 = Vector3.one;
		SetPos (tran.position);
		//----Bind 初始化-----
		Bind(WayType.OnFight, new ActionDelegate (OnFight));
		Bind(WayType.OnNextPoint, new ActionDelegate (OnNextPoint));
		// OnNull reuses the follow behaviour of OnNextPoint.
		Bind(WayType.OnNull, new ActionDelegate(OnNextPoint));
		Bind(WayType.OnFindEvent, new ActionDelegate (OnFindEvent));
		// The effect object is hidden at startup, so obj_bigSkill_Fx must be assigned before
		// Awake.
		OnFinishBigSkill ();
	}
	
	public void SetSceneFollow(Transform tranSceneFollow)
	{
		if (tranSceneFollow != null) {
			tranSceneFollow = tranSceneFollow.transform;
			tranSceneFollow.parent = tran;
			tranSceneFollow.localPosition = Vector3.zero;
			tranSceneFollow.localEulerAngles = Vector3.zero;

		}
	}

	void SetRun(){
		isRun = true;

	}
	public override void OnBaseUpdate ()
	{
		// The bound per-frame routine only runs once isRun has been set.
		if (isRun) {
			base.OnBaseUpdate ();
		}
	}
	
	public void SetPos(Vector3 pos)
	{
		targetPos = pos;
	}

	public void SetCamera(){
	}

	public void OnBigSkill()
	{
		obj_bigSkill_Fx.SetActive (true);
	}
	
	public void OnFinishBigSkill()
	{
		obj_bigSkill_Fx.SetActive (false);
	}
	
	public void OnEvent(Transform _tran)
	{
		tranFollow = _tran;
		DoAction (WayType.OnNextPoint);
	}
	
	public void OnEvent(PointModel point)
	{
		// The point is cloned, so the caller can keep changing its own PointModel without moving
		// the camera.
		pointModel = point.clone ();
		SetPos (pointModel.position);
		DoAction (pointModel.type);
	}
	
	#endregion
	
	#region Action

	public virtual void OnNextPoint()
	{
		actionHandle = FollowUpdate;
	}

	public virtual void OnFindEvent()
	{
		targetPos = pointModel.position;
		ECTransform.SetAngleY (tran, pointModel.angle.y);
		vecAngle = new Vector3 (0, pointModel.angle.y, 0);
		tran.eulerAngles = vecAngle;
		actionHandle = FindEventUpdate;
	}
	
	public virtual void FindEventUpdate()
	{
		// SmoothDamp's smooth time here is deltaTime times SmoothTime, for example 0.02 × 5 = 0.1
		// s.
		tran.position = Vector3.SmoothDamp (tran.position, pointModel.position, ref refVec3, Time.deltaTime * SmoothTime);
	}
	
	public virtual void OnFight()
	{
		targetPos = pointModel.position;
		ECTransform.SetAngleY (tran, pointModel.angle.y);
		vecAngle = new Vector3 (0, pointModel.angle.y, 0);
		// With LockRotation set, the camera's yaw is held at 0 regardless of the point's angle.
		if (LockRotation) {
			vecAngle.y = 0;
		}
		BindUpdate(FightUpdate);
	}
	
	public virtual void FightUpdate()
	{
		if (ECMathf.IsReach (tran.position, pointModel.position))
		{
		}
		else
		{
			if (LockRotation) {
				vecAngle.y = 0;
			} else {
				// LerpAngle takes the shortest way around 360°. This branch needs tranFollow to be
				// non-null.
				vecAngle.y = Mathf.LerpAngle(tran.eulerAngles.y, tranFollow.eulerAngles.y , Time.deltaTime * 5f);
			}
			vecAngle.x = vecAngle.z = 0;
			tran.eulerAngles = vecAngle;
			MoveToUpdate();
		}
		
		// SmoothDamp runs again after MoveToUpdate in the same frame, sharing the refVec3
		// velocity.
		tran.position = Vector3.SmoothDamp(tran.position, targetPos, ref refVec3, Time.deltaTime * SmoothTime);
	}
	
	//---Action方法要自己控制，有特殊要求
	public void FollowUpdate()
	{
		if (tranFollow != null) {
						tran.position = Vector3.SmoothDamp (tran.position, tranFollow.position, ref refVec3, Time.deltaTime * SmoothTime);
						ECTransform.SetAngleY (tran, tranFollow.eulerAngles.y);

						if (LockRotation) {
								vecAngle.y = 0;
						} else {
								vecAngle.y = Mathf.LerpAngle (tran.eulerAngles.y, tranFollow.eulerAngles.y, Time.deltaTime * 5f);
						}
						vecAngle.x = vecAngle.z = 0;
						tran.eulerAngles = vecAngle;
				}
	}
	
	
	public void MoveToUpdate()
	{
		tran.position = Vector3.SmoothDamp (tran.position, targetPos, ref refVec3, Time.deltaTime * SmoothTime);
		tran.eulerAngles = Vector3.Slerp (tran.eulerAngles, vecAngle, Time.deltaTime * 5f);
		vecAngle.x = vecAngle.z = 0;
		// The rotation that remains is vecAngle with pitch and roll forced to zero.
		tran.eulerAngles = vecAngle;
	}
	
	#endregion
}
