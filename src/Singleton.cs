/*
 * Lazy singletons: Singleton<T> creates T with new on first Instance access and records it in
 * SingletionManager. ClearAll calls ClearSingletion on each recorded object to reset its static
 * instance, so the next access builds a fresh one. SingletonUnity<T> instead looks up an existing
 * scene object with FindObjectOfType and caches it, returning null when none exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingletionManager
{
	public static List<object> singletonList = new List<object>();

	public static void Add(object obj)
	{
		singletonList.Add(obj);
	}

	public static void ClearAll()
	{
		for(int i=0;i< singletonList.Count;i++)
		{
			(singletonList[i] as ISingleton).ClearSingletion();
		}
	}
}

public class Singleton<T>:ISingleton where T:new()
{
    protected static T instance = default(T);
    public static T Instance
    {
        get
        {
			if(Singleton<T>.instance == null)
            {
				T test = default(T);
				if(test != null)
					Singleton<T>.instance = test;
				else
                	Singleton<T>.instance = new T();

				SingletionManager.Add(instance);
            }
            return Singleton<T>.instance;
        }
    }
    public virtual void ClearSingletion()
    {
        instance = default(T);
    }

	public virtual void Clear(){}
}

public class SingletonUnity<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }

	private void OnDestroy()
	{
		Clear();
	}

	public virtual void Clear(){}

}
