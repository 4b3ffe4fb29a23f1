/*
 * Instantiates a prefab loaded by name through ModelLoader at a position with identity rotation
 * and returns the requested GameBase component from it. Other overloads add a look-at direction or
 * resolve the name from the ModelModel table by id.
 */
using UnityEngine;


/// <summary>
/// 角色模型管理
/// </summary>
public class ModelManager : Singleton<ModelManager>
{
    public ModelManager()
    {
    }

    public T Create<T>(string name, Vector3 pos) where T : GameBase
    {
        T go = ((GameObject)GameObject.Instantiate(Singleton<ModelLoader>.Instance.Load(name), pos, Quaternion.identity)).GetComponent<T>();
        // A prefab without the component is only logged, and the caller receives null.
        if (go == null)
        {
            Debug.Log("null model:" + name);
        }
        return go;
    }
    //创建时设置朝向
    public T Create<T>(string  name, Vector3 pos, Vector3 _direction) where T : GameBase
    {
        T go = default(T);
        try
        {
            go = ((GameObject)GameObject.Instantiate(Singleton<ModelLoader>.Instance.Load(name), pos, Quaternion.identity)).GetComponent<T>();
            go.tran.LookAt(_direction);
        }
        catch (System.ArgumentException)
        {
            Debug.LogError("null model:" + name);
            return null;
        }

        return go;
    }

    public T Create<T>(int id, Vector3 pos) where T : GameBase
    {
        string name = CTable<int, ModelModel, ModelList>.Find(id).name;
        // An empty name is logged but still passed on to Create.
        if (name == string.Empty)
        {
            Debug.LogError("Error model id is:" + id);

        }
        return Create<T>(CTable<int, ModelModel, ModelList>.Find(id).name, pos);

    }
}
