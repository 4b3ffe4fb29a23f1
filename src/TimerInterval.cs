using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named timed calls, driven by GameManager.Update through OnUpdate. A call first runs delay plus
/// interval seconds after Add, then every interval seconds, count times in all (0: until cleared). A
/// call with no interval runs once, after its delay. One key may hold several calls; Clear(key)
/// removes them all, Clear(handler) every call of that handler.
/// </summary>
public class TimerInterval : Singleton<TimerInterval>
{
    private class TimerItem
    {
        public string key;
        public Callback handler;
        public Callback<ActionParamer> paramHandler;
        public ActionParamer paramer;
        public float interval;
        public float nextTime;
        public int count;
        public int done;
        public bool removed;
    }

    private List<TimerItem> _items = new List<TimerItem>();
    private float _time = 0f;

    public void Add(string key, Callback handler, float interval, float delay = 0f, int count = 0)
    {
        TimerItem item = CreateItem(key, interval, delay, count);
        item.handler = handler;
        _items.Add(item);
    }

    public void Add(string key, Callback<ActionParamer> handler, ActionParamer paramer, float interval, float delay = 0f, int count = 0)
    {
        TimerItem item = CreateItem(key, interval, delay, count);
        item.paramHandler = handler;
        item.paramer = paramer;
        _items.Add(item);
    }

    private TimerItem CreateItem(string key, float interval, float delay, int count)
    {
        TimerItem item = new TimerItem();
        item.key = key;
        item.interval = interval > 0f ? interval : 0f;
        item.nextTime = _time + Mathf.Max(delay, 0f) + item.interval;
        // Without an interval the call cannot repeat, so it runs once.
        item.count = item.interval > 0f ? count : 1;
        return item;
    }

    public bool Exist(string key, Callback handler)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            TimerItem item = _items[i];
            if (!item.removed && item.key == key && item.handler == handler) return true;
        }
        return false;
    }

    public void Clear(string key)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].key == key) _items[i].removed = true;
        }
        _items.RemoveAll(item => item.removed);
    }

    public void Clear(Callback handler)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].handler == handler) _items[i].removed = true;
        }
        _items.RemoveAll(item => item.removed);
    }

    public void Clear(Callback<ActionParamer> handler)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].paramHandler == handler) _items[i].removed = true;
        }
        _items.RemoveAll(item => item.removed);
    }

    /// <summary>
    /// Runs the calls that are due. Calls added while running wait for the next frame; calls cleared
    /// while running do not run.
    /// </summary>
    public void OnUpdate()
    {
        _time += Time.deltaTime;
        List<TimerItem> current = new List<TimerItem>(_items);
        for (int i = 0; i < current.Count; i++)
        {
            TimerItem item = current[i];
            if (item.removed || item.nextTime > _time) continue;

            item.done++;
            if (item.count > 0 && item.done >= item.count)
            {
                item.removed = true;
            }
            else
            {
                item.nextTime += item.interval;
                // A long frame runs a call once, not once for each interval it missed.
                if (item.nextTime < _time) item.nextTime = _time;
            }

            if (item.handler != null) item.handler();
            if (item.paramHandler != null) item.paramHandler(item.paramer);
        }
        _items.RemoveAll(item => item.removed);
    }

    public override void Clear()
    {
        _items.Clear();
    }
}

namespace Bowhead.Framework
{
    /// <summary>
    /// The same timer under the framework's name: Instance is the one TimerInterval.
    /// </summary>
    public class TimerInterval : global::TimerInterval
    {
    }
}
