/*
 * Moves an object point by point along a path parsed from a string, using the same point format
 * and marker objects as PathCurve but straight segments. Each segment is one iTween move, and
 * arriving at a non-stop point chains straight into the next segment. Shortly before reaching a
 * turn, BeginRotate turns the mover toward the following point, and sharp turns also dip and then
 * restore the child camera's field of view. MoveToNextBattle starts the chain and returns the
 * straight-line time to the next stop; PointInfo holds one parsed point.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// By the marker names the parsers give, type is 0 for turn, 1 for battle, 2 for event and 3 for
/// transmit; movement code stops only at 1 and 2, and the parsers always set y to 0.
/// </summary>
public class PointInfo
{
    public int type;
    public float x;
    public float y;
    public float z;
}

public class PathGenerator : MonoBehaviour
{
    public delegate void MoveEndDelegate();
    [HideInInspector]
    public List<GameObject> list_GoPoints = new List<GameObject>();
    public List<PointInfo> list_Points;
    [HideInInspector]
    public int index = -1;

    private float beginRotateTime = 1f;
    private float speed = 4f;

    private GameObject go_MoveObj;
    private Camera camera_MoveObj;

    private float rotateStartTime;
    private float rotateLastTime;

    private static PathGenerator m_Instance;
	public static PathGenerator Instance
	{
		get 
		{
			return m_Instance;
		}
	}

    private GameObject pathParent;

    void Start()
    {
        m_Instance = this;
    }

    void Update()
    {
    }

    public void Init(string path, GameObject moveObj)
    {
        go_MoveObj = moveObj;
        camera_MoveObj = moveObj.GetComponentInChildren<Camera>();

        ParsePathString(path, out list_Points);

        PointInfo firstPoint = list_Points[0];

        go_MoveObj.transform.position = new Vector3(firstPoint.x, firstPoint.y, firstPoint.z);

        if (list_GoPoints.Count > 1)
        {
            go_MoveObj.transform.LookAt(list_GoPoints[1].transform);
            // LookAt aims the local z axis at the next point, and every facing computed in this
            // class then subtracts 90 degrees of yaw, so they all keep the same offset.
            go_MoveObj.transform.localEulerAngles -= new Vector3(0f, 90f, 0f);
        }
    }

    void ParsePathString(string path, out List<PointInfo> listPointsInfo)
    {
        if (path == string.Empty || path == null)
        {
            listPointsInfo = null;
            return;
        }

        foreach (GameObject go in list_GoPoints)
        {
            Destroy(go);
        }
        list_GoPoints.Clear();

        listPointsInfo = new List<PointInfo>();

        string[] singlePoints = path.Split(';');
        foreach (string str in singlePoints)
        {
            string[] infos = str.Split(',');
            PointInfo pointInfo = new PointInfo();
            pointInfo.x = float.Parse(infos[0], System.Globalization.CultureInfo.InvariantCulture);
            pointInfo.y = 0;
            pointInfo.z = float.Parse(infos[2], System.Globalization.CultureInfo.InvariantCulture);
            pointInfo.type = int.Parse(infos[3]);

            listPointsInfo.Add(pointInfo);

            GameObject go = new GameObject();
            go.transform.position = new Vector3(pointInfo.x, pointInfo.y, pointInfo.z);

            list_GoPoints.Add(go);

            switch (pointInfo.type)
            {
                case 0:
                    go.name = "Turn" + list_GoPoints.Count.ToString();
                    break;
                case 1:
                    go.name = "Battle" + list_GoPoints.Count.ToString();
                    break;
                case 2:
                    go.name = "Event" + list_GoPoints.Count.ToString();
                    break;
                case 3:
                    go.name = "Transmit" + list_GoPoints.Count.ToString();
                    break;
                default:
                    break;
            }

            if (pathParent == null)
            {
                pathParent = new GameObject();
                pathParent.name = "Path";
            }
            go.transform.parent = pathParent.transform;
        }
        index = -1;
    }

    public float MoveToNextBattle(MoveEndDelegate moveEndHandler)
    {
        // MoveNext changes index only when a move completes, so the scan below still counts from
        // the point last reached.
        MoveNext(moveEndHandler);
        int _index = index;
        float distance = 0;
        while (_index < list_Points.Count - 1)
        {
            if (_index != -1)
            {
                // Sums straight segment lengths from index to the next stop, and skips the first
                // segment when index is -1. With turns at (0,0,0) and (4,0,0) and a battle at
                // (4,0,3), starting from index 0 gives 4+3=7, so 7/4=1.75 s is returned.
                distance += Vector3.Magnitude(list_GoPoints[_index + 1].transform.position - list_GoPoints[_index].transform.position);
            }
            if (list_Points[_index + 1].type == 1 || list_Points[_index + 1].type == 2)
            {
                break;
            }
            else
            {
                _index++;
            }
        }

        return distance / speed;
    }

    private void MoveNext(MoveEndDelegate moveEndHandler)
    {
        if (index < list_Points.Count - 1)
        {
            Vector3 endVector = new Vector3(list_Points[index + 1].x, list_Points[index + 1].y, list_Points[index + 1].z);
            float magnitude = Vector3.Magnitude(endVector - go_MoveObj.transform.position);
            float time = magnitude / speed;

            if (index != -1)
            {
                go_MoveObj.transform.LookAt(list_GoPoints[index + 1].transform);
                go_MoveObj.transform.localEulerAngles -= new Vector3(0f, 90f, 0f);
            }

            // A stop ends the chain through BattlePointReach; any other point hands over to
            // PathPointReach, which starts the next segment.
            if (list_Points[index + 1].type == 1 || list_Points[index + 1].type == 2)
            {
                iTween.MoveTo(go_MoveObj, iTween.Hash("position", endVector, "time", time, "easetype", iTween.EaseType.linear,
                    "oncompletetarget", gameObject, "oncomplete", "BattlePointReach", "oncompleteparams", moveEndHandler));
            }
            else
            {
                iTween.MoveTo(go_MoveObj, iTween.Hash("position", endVector, "time", time, "easetype", iTween.EaseType.linear,
                    "oncompletetarget", gameObject, "oncomplete", "PathPointReach", "oncompleteparams", moveEndHandler));
                // BeginRotate fires beginRotateTime (1 s) before arrival, clamped at 0. A 10-unit
                // segment takes 2.5 s and turns from 1.5 s, while a 4-unit segment takes 1 s and
                // turns at once.
                Invoke("BeginRotate", time - beginRotateTime > 0 ? time - beginRotateTime : 0);
            }
        }
        else
        { 
            Debug.Log("have reached the last point!");
        }
    }

    private void BattlePointReach(object obj)
    {
        index++;
        MoveEndDelegate _obj = obj as MoveEndDelegate;
        if (_obj != null)
        {
            _obj();
        }
    }

    private void PathPointReach(object obj)
    {
        index++;
        MoveEndDelegate _obj = obj as MoveEndDelegate;
        // The chain continues only with a non-null handler; with null, the mover stops at the
        // first turn point once index is raised.
        if (_obj != null)
        {
            MoveNext(_obj);
        }
    }

    private void BeginRotate()
    {
        // This runs while index is still the segment start, so index+1 is the point being
        // approached and index+2 is the one after it. With fewer than two points left, nothing
        // turns.
        if (index + 2 < list_Points.Count)
        {
            GameObject objTemp = new GameObject();
            objTemp.transform.position = list_GoPoints[index + 1].transform.position;
            objTemp.transform.rotation = go_MoveObj.transform.rotation;
            objTemp.transform.LookAt(list_GoPoints[index + 2].transform);
            objTemp.transform.localEulerAngles -= new Vector3(0f, 90f, 0f);

            float angle = Quaternion.Angle(go_MoveObj.transform.rotation, objTemp.transform.rotation);
            // Turn time scales with the angle: 90 degrees takes 1 s and 45 degrees takes 0.5 s.
            rotateLastTime = angle / 90f;
            rotateStartTime = Time.time;

            // Only turns over 45 degrees with a child camera change the zoom. ScreenCheck is
            // switched off and FOV drops by 10 over the turn time. NextValueTo then raises it by
            // 10 over the same time, and FovFinishHandler switches ScreenCheck back on.
            if (camera_MoveObj != null && angle > 45)
            {
                camera_MoveObj.GetComponent<ScreenCheck>().enabled = false;
                iTween.ValueTo(gameObject, iTween.Hash("from", camera_MoveObj.fieldOfView, "to", camera_MoveObj.fieldOfView - 10f, "easetype", iTween.EaseType.linear,
                    "time", rotateLastTime, "onupdate", "FOVValueTo", "onupdatetarget", gameObject, "oncomplete", "NextValueTo", "oncompletetarget", gameObject));
            }
            // The target rotation is copied into the hash as Euler angles, so the helper object is
            // no longer needed and is destroyed right after.
            iTween.RotateTo(go_MoveObj, iTween.Hash("rotation", objTemp.transform.rotation.eulerAngles, "time", rotateLastTime, "easetype", iTween.EaseType.linear));

            Destroy(objTemp);
        }
    }

    private void NextValueTo()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", camera_MoveObj.fieldOfView, "to", camera_MoveObj.fieldOfView + 10f, "easetype", iTween.EaseType.linear,
                    "time", rotateLastTime, "onupdate", "FOVValueTo", "onupdatetarget", gameObject, "oncomplete", "FovFinishHandler", "oncompletetarget", gameObject));
    }

    private void FovFinishHandler()
    {
        camera_MoveObj.GetComponent<ScreenCheck>().enabled = true;
    }

    /// <summary>
    /// iTween's onupdate passes each tweened value here by method name.
    /// </summary>
    private void FOVValueTo(float value)
    {
        camera_MoveObj.fieldOfView = value;
    }
}
