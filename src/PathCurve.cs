/*
 * Moves an object along a path parsed from a string of points, one stretch per call.
 * MoveToNextBattle collects the points from the current index up to the next stop point (type 1 or
 * 2), computes the travel time, and starts an iTween move whose completion advances index and
 * calls the handler. index is the last point reached and starts at -1. Each parsed point also
 * becomes a named empty GameObject under a shared Path object, and list_PathPoint feeds the editor
 * gizmo.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathCurve : MonoBehaviour
{
    public delegate void MoveEndDelegate();
    [HideInInspector]
    public List<GameObject> list_GoPoints = new List<GameObject>();
    private List<Vector3> list_PathPoint = new List<Vector3>(); 
    public List<PointInfo> list_Points;
    [HideInInspector]
    public int index = -1;
    private int nextBattleIndex;

    private float beginRotateTime = 1f;
    private float speed = 4f;

    private GameObject go_MoveObj;
    private Camera camera_MoveObj;

    private float rotateStartTime;
    private float rotateLastTime;

    private static PathCurve m_Instance;
    public static PathCurve Instance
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

    public void Init(string path, GameObject moveObj)
    {
        go_MoveObj = moveObj.transform.gameObject;
        camera_MoveObj = moveObj.GetComponentInChildren<Camera>();

        // A null or empty path leaves list_Points null, so reading the first point below throws.
        ParsePathString(path, out list_Points);

        PointInfo firstPoint = list_Points[0];

        go_MoveObj.transform.position = new Vector3(firstPoint.x, firstPoint.y, firstPoint.z);

        if (list_GoPoints.Count > 1)
        {
            go_MoveObj.transform.LookAt(list_GoPoints[1].transform);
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
        list_PathPoint.Clear();

        listPointsInfo = new List<PointInfo>();

        // Each entry is x,y,z,type and entries are separated by semicolons. The y field is skipped
        // and stored as 0, so "4,7,3,1" as the second entry becomes point (4,0,3) of type 1 with
        // the marker named Battle2.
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

            list_PathPoint.Add(go.transform.position);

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

    private List<Vector3> path = new List<Vector3>();
    public float MoveToNextBattle(MoveEndDelegate moveEndHandler)
    {
        nextBattleIndex = index;
        float lastDistance = 0;
        path.Clear();
        while (nextBattleIndex < list_Points.Count - 1)
        {
            if (nextBattleIndex != -1)
            {
                path.Add(list_GoPoints[nextBattleIndex].transform.position);
                lastDistance += Vector3.Distance(list_GoPoints[nextBattleIndex].transform.position, list_GoPoints[nextBattleIndex + 1].transform.position);
            }
            // Example: index is 0 at (0,0,0), point 1 is a turn at (4,0,0) and point 2 is a battle
            // at (4,0,3). The first pass adds p0 and 4, then steps to 1. The second pass adds p1,
            // 3 and p2 and stops, so path holds three points and nextBattleIndex is 1.
            if (list_Points[nextBattleIndex + 1].type == 1 || list_Points[nextBattleIndex + 1].type == 2)
            {
                path.Add(list_GoPoints[nextBattleIndex + 1].transform.position);
                break;
            }
            else
            {
                nextBattleIndex++;
            }
        }
        // With two or more points the time comes from iTween's length of the curve it will follow,
        // not from the straight-segment sum. Otherwise the sum is used, which is 0 when starting
        // from -1 with a stop at point 0.
        if (path.Count >= 2)
        {
            reachNextBattleTime = iTween.PathLength(path.ToArray()) / speed;
        }
        else
        {
            reachNextBattleTime = lastDistance / speed;
        }

        // MoveNext reads path, reachNextBattleTime and nextBattleIndex, so it has to run after all
        // three are set.
        MoveNext(moveEndHandler);
        
        return reachNextBattleTime;
    }

    private float reachNextBattleTime = 0;

    private void OnDrawGizmos()
    {
        if (list_PathPoint.Count > 0)
        {
            iTween.DrawPath(list_PathPoint.ToArray());
        }
    }

    private void MoveNext(MoveEndDelegate moveEndHandler)
    {
        if (index < list_Points.Count - 1)
        {
            Vector3 endVector = new Vector3(list_Points[index + 1].x, list_Points[index + 1].y, list_Points[index + 1].z);
            float magnitude = Vector3.Magnitude(endVector - go_MoveObj.transform.position);
            float time = magnitude / speed;

            if (list_Points[index + 1].type == 1 || list_Points[index + 1].type == 2)
            {
                iTween.MoveTo(go_MoveObj, iTween.Hash("position", endVector, "time", time, "easetype", iTween.EaseType.linear,
                    "oncompletetarget", gameObject, "oncomplete", "BattlePointReach", "oncompleteparams", moveEndHandler, "orienttopath", true));
            }
            else
            {
                // index jumps to the point before the stop while the mover follows the whole
                // collected path, so BattlePointReach's increment lands on the stop; in the
                // example above index goes from 0 to 1, then to 2 on arrival.
                index = nextBattleIndex;
                // orienttopath turns the mover along its direction of travel. iTween calls the
                // oncomplete method by name, so renaming BattlePointReach breaks the callback.
                iTween.MoveTo(go_MoveObj, iTween.Hash("path", path.ToArray(), "time", reachNextBattleTime, "easetype", iTween.EaseType.linear,
                    "oncompletetarget", gameObject, "oncomplete", "BattlePointReach", "oncompleteparams", moveEndHandler, "orienttopath", true));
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
        // The handler travels through iTween as an object and is cast back here; with a null
        // handler the call only advances index.
        MoveEndDelegate _obj = obj as MoveEndDelegate;
        if (_obj != null)
        {
            _obj();
        }
    }
}
