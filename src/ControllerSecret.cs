/*
 * Pans a target transform by dragging across a layer-masked surface, keeping the grab point under
 * the finger. OnTouch raycasts once and stores an offset. OnTouching turns each new hit into a
 * target position, and Update clamps that target to an allowed region before easing the transform
 * toward it. The ResetCameraPosition message overwrites the target, so code that moves the camera
 * elsewhere keeps this controller in step with it.
 */
using UnityEngine;
public class ControllerSecret : ControllerBase
{

    public Vector3 leftPos;
    public Vector3 RightPos;

    public float SmoothMove;
    public Transform tran;
    public Vector3 VelocityPos;

    public Vector3 StartPos;
    public Vector3 CurrentPos;
    public Vector3 MovePos;

    public Camera mainCamera;
    public float worldToScreen;
    public float worldLength;
    public LayerMask clayer;
    public Transform tranMove;


    public float ResetX;
    public override void Init()
    {
        base.Init();
        worldLength = leftPos.x - RightPos.x;              
        worldToScreen = worldLength / (Screen.width*2);
        tran = transform;
        CurrentPos = tranMove.position;
        // The listener is removed before it is added, so calling Init twice does not register the
        // handler twice.
        Messenger<Vector3>.RemoveListener("ResetCameraPosition", OnResetCameraPositionHandler);
        Messenger<Vector3>.AddListener("ResetCameraPosition", OnResetCameraPositionHandler);
    }
    private void OnResetCameraPositionHandler(Vector3 currentPos)
    {
        CurrentPos = currentPos;
    }
    public override void OnTouch(Vector2 screenPos)
    {
        base.OnTouch(screenPos);
        Ray ray = mainCamera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, (int)clayer))
        {            
            // StartPos ends up as -hit - position at touch. If the ray misses, the previous
            // StartPos is reused and the current position is subtracted again.
            StartPos = -hit.point;
        }
        StartPos -= tranMove.position;
    }
    public override void OnTouching(Vector2 screenPos)
    {
        base.OnTouching(screenPos);
        Ray ray = mainCamera.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, (int)clayer))
        {            
            // This works out to positionAtTouch + (firstHit - currentHit). Example: the target is
            // at (0,5,10) and the first hit is (2,0,3), so StartPos is (-2,-5,-13). A later hit at
            // (1,0,1) gives (1,5,12), and after the y reset below that becomes (1,0,12).
            CurrentPos = -hit.point - StartPos;
        }
        // The target height is always forced to 0, so SmoothDamp also pulls the transform's y
        // toward 0.
        CurrentPos.y = 0;
    }
    public override void OnTouchEnd(Vector2 screenPos)
    {
        base.OnTouchEnd(screenPos);
    }
    void Update()
    {
        JudageRange();
        // The smoothing time is frame time multiplied by SmoothMove, so it changes with the frame
        // rate. The velocity is kept in VelocityPos between frames.
        tranMove.position = Vector3.SmoothDamp(tranMove.position, CurrentPos, ref VelocityPos, Time.deltaTime*SmoothMove);
    }

    /// <summary>
    /// Clamps z to the range from leftPos.z to RightPos.z. It then limits x to a diamond shape. Up
    /// to half of RightPos.z, |x| may not exceed z. Past that point, |x| may not exceed RightPos.z
    /// - z. Example: RightPos.z=20 and z=15 give a limit of 5, so x=8 becomes 5.
    /// </summary>
    private void JudageRange()
    {
        if (CurrentPos.z < leftPos.z)
        {
            CurrentPos.z = leftPos.z;
        }
        else if (CurrentPos.z > RightPos.z)
        {
            CurrentPos.z = RightPos.z;
        }

        if (CurrentPos.z <= RightPos.z / 2)
        {
            if (CurrentPos.x > 0)
            {
                if (CurrentPos.x > CurrentPos.z)
                {
                    ResetX = CurrentPos.z;
                    CurrentPos.x = ResetX;
                }
            }
            else
            {
                if (CurrentPos.x < -CurrentPos.z)
                {
                    ResetX = -CurrentPos.z;
                    CurrentPos.x = ResetX;
                }
            }
        }
        else
        {
            if (CurrentPos.x > 0)
            {
                ResetX = -CurrentPos.z + RightPos.z;
                if (CurrentPos.x > ResetX)
                {
                    CurrentPos.x = ResetX;
                }
            }
            else
            {
                ResetX = CurrentPos.z - RightPos.z;
                if (CurrentPos.x < ResetX)
                {
                    CurrentPos.x = ResetX;
                }
            }
        }
    }

    void OnDrawGizmos()
    {
        // In the editor this overwrites the x and y of both bounds with the target's position, so
        // only their z values survive from the inspector.
        leftPos = new Vector3(tranMove.position.x, tranMove.position.y, leftPos.z);
        RightPos = new Vector3(tranMove.position.x, tranMove.position.y, RightPos.z);        
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(leftPos, 1f);
        Gizmos.DrawSphere(RightPos, 1f);
        Gizmos.DrawLine(leftPos, RightPos);
    }
}
