// Stand-in for the guide mask effect (RectMaskEffect), a component that darkens the screen
// around one highlighted widget. Nothing is drawn here: it keeps the highlighted object, stands
// on it and keeps the uncovered area, which is what the guide reads back.
using UnityEngine;

public class RectMaskEffect : MonoBehaviour
{
    /// <summary>The uncovered area in world space: its centre and half-size.</summary>
    public struct MaskBound
    {
        public Vector3 center;
        public Vector3 extents;
    }

    /// <summary>The object the mask leaves uncovered.</summary>
    public GameObject GoHighLight;

    public MaskBound bound;

    /// <summary>Uncovers go. Widgets have no size here, so the area is a point on it.</summary>
    public void Init(GameObject go)
    {
        GoHighLight = go;
        transform.position = go.transform.position;
        bound.center = go.transform.position;
        bound.extents = Vector3.zero;
    }
}
