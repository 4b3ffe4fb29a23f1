/*
 * Pans the camera along x between two bounds by dragging. A drag moves TargetPos.x by scaled pixel
 * deltas, JudageRange clamps it, and Update eases the transform toward it with SmoothDamp.
 * Messages on the lobby channels can jump straight to a building's x or switch movement on and
 * off.
 */
using UnityEngine;

public class ControllerMainCity : ControllerBase 
{

	public Vector3 leftPos;
	public Vector3 RightPos;
	public Transform tran;
	public Vector3 CurrentPos;
	public Vector3 TargetPos;
	public Vector3 VelocityPos;
	public Vector2 StartScreenPos;
	public Vector2 CurrentScreenPos;

	public float worldLength;

	[HideInInspector]
	public float smoothTime = 20;
	[HideInInspector]
	public float maxSpeed = 110;
	[HideInInspector]
	public float deltaTime = 100;
	[HideInInspector]
	public float moveLengthFactor = 0.02f;

	private float MoveLength;

	public Camera mainCamera;
	public float worldToScreen;
	
	//lock move
	private bool isMove = true;

    void OnEnable()
    {

        Messenger<SetPositionMsg>.AddListener(LobbyChannel.Get("set_position"), SetPosition);
        Messenger<bool>.AddListener(LobbyChannel.Get("lock_move"), LockMove);
    }

    void OnDisable()
    {

        Messenger<SetPositionMsg>.RemoveListener(LobbyChannel.Get("set_position"), SetPosition);
        Messenger<bool>.RemoveListener(LobbyChannel.Get("lock_move"), LockMove);
    }

    private void SetPosition(SetPositionMsg msg)
    {
        // Only x is taken from the message; setting CurrentPos as well skips the easing and jumps
        // at once.
        TargetPos.x = msg.buildPos.x;
        JudageRange();
        CurrentPos = TargetPos;
        tran.position = CurrentPos;
    }
	
	/// <summary>
	/// true allows movement; false stops drag input and the Update easing, so the camera freezes
	/// where it is.
	/// </summary>
	private void LockMove(bool msg)
	{
		isMove = msg;
	}
	
	public override void Init()
	{
		base.Init();
		// JudageRange treats leftPos.x as the upper x bound and RightPos.x as the lower one.
		worldLength = leftPos.x - RightPos.x;
		worldToScreen = worldLength/ (Screen.width *2);
		tran = transform;
		CurrentPos = TargetPos = tran.position;
	}

	public override void OnTouch(Vector2 screenPos)
	{
		base.OnTouch(screenPos);
		StartScreenPos = CurrentScreenPos = screenPos;
	}
	
	public override void OnTouching(Vector2 screenPos)//改成拖动更新方式，非touch更新
	{
		base.OnTouching(screenPos);
		
		//lock move
		if(!isMove)
			return;
		
		if(CurrentScreenPos != screenPos)
		{
			CurrentScreenPos = screenPos;
			// Example: a 50-pixel drag to the right since the last frame moves the target +1 world
			// unit at factor 0.02; StartScreenPos is then reset, so each delta is counted once.
			MoveLength = (CurrentScreenPos.x - StartScreenPos.x) * moveLengthFactor;
			TargetPos.x += MoveLength;
			JudageRange();
			StartScreenPos = screenPos;
		}
		
	}
	
	public override void OnTouchEnd(Vector2 screenPos)
	{
		base.OnTouchEnd(screenPos);
		StartScreenPos = CurrentScreenPos = screenPos;

	}

	void Update()
	{
		//lock move
		if(isMove)
		{
			// Passing Time.deltaTime times 100 makes smoothTime 20 act like 0.2 seconds of real
			// time.
			CurrentPos = Vector3.SmoothDamp(CurrentPos,TargetPos,ref VelocityPos,smoothTime,maxSpeed,Time.deltaTime * deltaTime);
			tran.position = CurrentPos;
		}
	}

    /// <summary>
    /// 判断相机是否越界
    /// </summary>
    private void JudageRange()
    {
        if (TargetPos.x > leftPos.x)
        {
            TargetPos.x = leftPos.x;
        }

        if (TargetPos.x < RightPos.x)
        {
            TargetPos.x = RightPos.x;
        }
    }

    void OnDrawGizmos()
    {

        // Drawing the editor gizmos also rewrites both bounds to this object's current y and z,
        // keeping their x.
        leftPos = new Vector3(leftPos.x, transform.position.y, transform.position.z);
        RightPos = new Vector3(RightPos.x, transform.position.y, transform.position.z);
		
		Gizmos.color = Color.yellow;
		
		Gizmos.DrawSphere(leftPos,1);
		Gizmos.DrawSphere(RightPos,1);

        Gizmos.DrawLine(leftPos, RightPos);

        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(TargetPos, 0.2f);
    }
}
