/*
 * Maps a PathType to a factory delegate that replaces the stored actionBase, and GetAction runs
 * the matching factory and returns that field. An unregistered type therefore returns the action
 * created last, or null if none was created.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动作管理
/// </summary>
public class ActionManager : Singleton<ActionManager>
{
    ActionBase actionBase;

    Dictionary<PathType, ActionDelegate> dic = new Dictionary<PathType, ActionDelegate>();
    public ActionManager()
    {
        dic.Add(PathType.Bizier, CreateBezier);
    }

    public ActionBase GetAction(PathType name)
    {
        if (dic.ContainsKey(name))
        {
            dic[name]();
        }
        return actionBase;
    }

    public void CreateBezier()
    {
        actionBase = new ActionBezier();
    }
}
