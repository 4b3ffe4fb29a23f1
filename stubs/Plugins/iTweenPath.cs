// Stand-in for iTween's path component (iTweenPath): a named list of points laid out in the
// editor, which the game reads as the battle's way and finds by name. Only the members the game
// calls are here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> s_Paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        if (!s_Paths.ContainsKey(pathName))
        {
            s_Paths.Add(pathName, this);
        }
    }

    void OnDisable()
    {
        iTweenPath path;
        if (s_Paths.TryGetValue(pathName, out path) && path == this)
        {
            s_Paths.Remove(pathName);
        }
    }

    /// <summary>The points of the enabled path of that name, or null if there is none.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        if (requestedName != null && s_Paths.TryGetValue(requestedName, out path))
        {
            return path.nodes.ToArray();
        }
        Debug.Log("iTweenPath: no path named " + requestedName);
        return null;
    }
}
