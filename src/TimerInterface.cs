using UnityEngine;

/// <summary>
/// Delayed calls of click handlers: the handler runs once, with no clicked object, through
/// TimerInterval under the given key, so Clear(key) on TimerInterval cancels it.
/// </summary>
public class TimerInterface : Singleton<TimerInterface>
{
    public void DelayCall(string key, Callback<GameObject> handler, float interval, float delay)
    {
        Singleton<TimerInterval>.Instance.Add(key, delegate() { handler(null); }, interval, delay, 1);
    }
}

/// <summary>
/// Singleton&lt;T&gt;.GetInstance(): the same object as Singleton&lt;T&gt;.Instance.
/// </summary>
public static class SingletonGetInstance
{
    extension<T>(Singleton<T>) where T : new()
    {
        public static T GetInstance()
        {
            return Singleton<T>.Instance;
        }
    }
}
