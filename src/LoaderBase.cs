using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads resources by name from one folder under Resources: loaderName, set by each loader's
/// constructor, is put before the name. A loaded resource is kept, so loading the same name again,
/// or a name buffered ahead by LoadBuff, does not read it again.
/// </summary>
public class LoaderBase<T> : Singleton<T> where T : new()
{
    protected string loaderName = string.Empty;

    private Dictionary<string, Object> buff = new Dictionary<string, Object>();

    /// <summary>
    /// The resource itself, not a copy; null, with a log line, when there is none under that name.
    /// </summary>
    public Object Load(string name)
    {
        Object res;
        if (buff.TryGetValue(name, out res) && res != null)
        {
            return res;
        }
        res = Resources.Load(loaderName + name);
        if (res == null)
        {
            Debug.LogError("[" + GetType().Name + "]==>res not find:" + loaderName + name);
            return null;
        }
        buff[name] = res;
        return res;
    }

    /// <summary>
    /// Makes a copy of the prefab and returns its root's U component, or null when the prefab is
    /// missing or its root has no U.
    /// </summary>
    public U Load<U>(string name) where U : Component
    {
        Object res = Load(name);
        if (res == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(res) as GameObject;
        return GetComponent<U>(go, name);
    }

    /// <summary>
    /// Same as Load&lt;U&gt;(name), with the copy placed at pos and turned by the euler angles angle.
    /// </summary>
    public U Load<U>(string name, Vector3 pos, Vector3 angle) where U : Component
    {
        Object res = Load(name);
        if (res == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(res, pos, Quaternion.Euler(angle)) as GameObject;
        return GetComponent<U>(go, name);
    }

    /// <summary>
    /// Loads each name ahead of use; empty names are skipped.
    /// </summary>
    public void LoadBuff(List<string> names)
    {
        for (int i = 0; i < names.Count; i++)
        {
            if (!string.IsNullOrEmpty(names[i]))
            {
                Load(names[i]);
            }
        }
    }

    private U GetComponent<U>(GameObject go, string name) where U : Component
    {
        if (go == null)
        {
            Debug.LogError("[" + GetType().Name + "]==>res is not a GameObject:" + loaderName + name);
            return null;
        }
        U script = go.GetComponent<U>();
        if (script == null)
        {
            Debug.LogError("[" + GetType().Name + "]==>" + typeof(U).Name + " not find on:" + loaderName + name);
        }
        return script;
    }
}
