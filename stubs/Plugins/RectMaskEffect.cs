// Stand-in for the guide mask effect (RectMaskEffect), a component that darkens the screen
// around one highlighted widget. Nothing is drawn here: it keeps the highlighted object, stands
// on it and keeps its bounds, which is what the guide reads back.
using UnityEngine;

public class RectMaskEffect : MonoBehaviour
{
    /// <summary>The object the mask leaves uncovered.</summary>
    public GameObject GoHighLight;

    /// <summary>The uncovered area, in world space.</summary>
    public Bounds bound;

    public void Init(GameObject go)
    {
        GoHighLight = go;
        transform.position = go.transform.position;
        bound = new Bounds(go.transform.position, Vector3.zero);
    }
}
