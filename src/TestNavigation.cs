/*
 * Init collects the AvatarBase of each direct child and uses its own position as the first
 * destination. Each touch raycasts from the main camera at the mouse position against every layer
 * within 100 units. A hit becomes the new destination and is passed to the camera object.
 */
using UnityEngine;
using System.Collections.Generic;
public class TestNavigation : ControllerBase 
{

    public List<AvatarBase> avatarBaseList;
    public CameraObject cameraObj;
    private Vector3 pos = Vector3.zero;
    public override void Init()
    {
        base.Init();

        avatarBaseList = new List<AvatarBase>();

        foreach (Transform tran in transform)
        {
            // A child without an AvatarBase adds a null entry to the list.
            avatarBaseList.Add(tran.GetComponent<AvatarBase>());
        }

        pos = transform.position;
        SetDestination();
    }

    public void SetDestination()
    {
    }

    void HitRay()
    {
        // The ray uses Input.mousePosition, not the screenPos passed to OnTouch.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100))
        {
            pos = hit.point;
            SetDestination();
            cameraObj.SetPos(pos);
        }
    }

    public override void OnTouch(Vector2 screenPos)
    {
        base.OnTouch(screenPos);
        HitRay();
    }
}
