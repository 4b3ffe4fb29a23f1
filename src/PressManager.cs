/*
 * Keeps, per GameObject, a list of press items, each pairing one handler with timing settings, and
 * turns that object's press and release events into click, repeated press and slide callbacks.
 * Register creates or reuses an item and hooks it to the object's UIEventListener; from then on
 * the item drives the callbacks itself, using the shared TimerInterval singleton for delayed and
 * repeated calls keyed by object name and uid. Items are found either by handler, matched on
 * method name plus target, or by the uid handed out at registration. Unregister removes the item
 * and unhooks it, and Count and GetActionParamer read an item's state in between.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 *  Pss管理工具  可用于ui和3d按扭
 */
public class PressManager : Singleton<PressManager>
{
    /**
     *  唯一Uid
     */
    private int _uid;

    /**
     * 按扭物件字典组
     * key：GameObject
     * value：对列中的事件集合
     */
    private Dictionary<GameObject, List<PressItem>> _dic = new Dictionary<GameObject, List<PressItem>>();

    #region Public

    /**
     *  按扭事件添加
     *  按扭物体
     *  执行方法
     *  执行间隔
     *  标记
     *  事件处理
     *   
     */
    public PressItem Register(GameObject go, Callback<GameObject, bool, MouseAction> onPressedHandler, float interval = 0.4f,float dealy = 0.3f, ActionParamer paramer = null, ExecuteType executeType = ExecuteType.Press)
    {
        // Null input returns a throwaway item with uid -1 that is never stored or hooked to any
        // event.
        if (go == null || onPressedHandler == null)
        {
            return new PressItem();
        }

        // The object's list is created on first registration and stays in the dictionary even
        // after all its items are unregistered, so containsGameObj keeps returning true.
        if (!_dic.ContainsKey(go))
        {
            _dic.Add(go, new List<PressItem>());
        }

        // An existing item with the same method name and target is reused, keeping its uid while
        // its settings are replaced below.
        PressItem pressItem = GetPressItem(go,onPressedHandler);

        if (pressItem ==null)
        {
            // Uids start at 0 and grow by one per new item, so each stored item gets a distinct
            // uid for the life of this manager.
            pressItem = new PressItem(_uid++);
            _dic[go].Add(pressItem);
        }

        // Init replaces any earlier onPress subscription of the item, so registering the same
        // handler twice keeps a single subscription.
        pressItem.Init(go, onPressedHandler, interval, dealy, paramer, executeType);
        return pressItem;
    }

    public bool containsGameObj(GameObject go)
    {
        return _dic.ContainsKey(go);
    }


    /// <summary>
    /// 按扭注册
    /// </summary>
    /// <param name="go">需要添加事件的按扭对应的GameObject.</param>
    /// <param name="onPressed">其处理事情的方法</param>
    /// <param name="interval">执行方法间隔时间,如果按扭注册的执行类型为Click:则该参数无效 </param>
    public int RegisterUid(GameObject go, Callback<GameObject, bool, MouseAction> onPressedHandler, float interval = 0.3f,float dealy = 0.3f ,ActionParamer paramer = null, ExecuteType executeType = ExecuteType.Press)
    {
        // Null input gives -1 here, the same uid the throwaway item from Register would carry.
        if (go == null || onPressedHandler == null)
        {
            return -1;
        }

        PressItem pressItem = Register(go,onPressedHandler,interval,dealy, paramer, executeType);
        if (pressItem == null)
        {
            return -1;
        }

        // The uid can later be passed to Unregister(int), Count(int) or GetActionParamer to reach
        // this item without the handler.
        return pressItem.Uid;
    }

    /// <summary>
    /// Removes each item of the object whose handler matches by method name and target, or every
    /// item of the object when no handler is given; each removed item is unhooked from the press
    /// event and its timer cleared.
    /// </summary>
    public void Unregister(GameObject go, Callback<GameObject, bool, MouseAction> onPressedHandler = null)
    {
        if (!_dic.ContainsKey(go))
        {
            return;
        }

        List<PressItem> pressItems = _dic[go];

        PressItem pressItem = null;

        // Walking backwards keeps indices valid while RemoveAt shifts the later entries down.
        for (int i = pressItems.Count - 1; i >= 0; i--)
        {
            pressItem = pressItems[i];

            if ((null == onPressedHandler)
                || (pressItem.OnPressedHandler.Method.Name == onPressedHandler.Method.Name
                    && pressItem.OnPressedHandler.Target == onPressedHandler.Target))
            {
                pressItem.Clear();
                pressItem = null;
                pressItems.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Called only after Register has ensured the key exists, so the dictionary index cannot throw
    /// here.
    /// </summary>
    private PressItem GetPressItem(GameObject go, Callback<GameObject, bool, MouseAction> pressedHandler)
    {
        PressItem pressItem = null;

        List<PressItem> pressItems = _dic[go];

        for (int i = 0; i < pressItems.Count; i++)
        {
            pressItem = pressItems[i];

            // Matching on method name and target, rather than on the delegate itself, means two
            // overloads with the same name on the same object count as one handler.
            if (pressItem.OnPressedHandler.Method.Name == pressedHandler.Method.Name
                    && pressItem.OnPressedHandler.Target == pressedHandler.Target)
            {
                return pressItem;
            }
        }

        return null;
    }

    /// <summary>
    /// Scans every object's list for the uid; the break only ends the inner loop, and the
    /// dictionary itself is not modified, so the outer foreach stays valid.
    /// </summary>
    public void Unregister(int uid)
    {
        foreach (KeyValuePair<GameObject, List<PressItem>> kv in _dic)
        {
            List<PressItem> pressItems = _dic[kv.Key];

            PressItem pressItem = null;

            for (int i = pressItems.Count - 1; i >= 0; i--)
            {
                pressItem = pressItems[i];

                if (pressItem.Uid == uid)
                {
                    pressItem.Clear();
                    pressItem = null;
                    pressItems.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The uid alone selects the item: every object's list is searched, and null comes back when no
    /// item matches.
    /// </summary>
    public ActionParamer GetActionParamer(GameObject go, int uid)
    {
        foreach (KeyValuePair<GameObject, List<PressItem>> kv in _dic)
        {
            List<PressItem> pressItems = _dic[kv.Key];

            PressItem pressItem = null;

            for (int i = pressItems.Count - 1; i >= 0; i--)
            {
                pressItem = pressItems[i];

                if (pressItem.Uid == uid)
                {
                    return pressItem.Paramer;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the paramer stored by the matching item's latest Register call, or null if the
    /// object or handler is unknown.
    /// </summary>
    public ActionParamer GetActionParamer(GameObject go, Callback<GameObject, bool, MouseAction> onPressedHandler)
    {
        if (!_dic.ContainsKey(go) || onPressedHandler == null)
        {
            return null;
        }

        List<PressItem> pressItems = _dic[go];

        PressItem pressItem = null;

        for (int i = pressItems.Count - 1; i >= 0; i--)
        {
            pressItem = pressItems[i];

            if (pressItem.OnPressedHandler.Method.Name == onPressedHandler.Method.Name
                && pressItem.OnPressedHandler.Target == onPressedHandler.Target)
            {
                return pressItem.Paramer;
            }
        }

        return null;
    }

    /// <summary>
    /// 按扭按下并且执行次数
    /// </summary>
    public int Count(GameObject go, Callback<GameObject, bool, MouseAction> onPressedHandler)
    {
        // The count is the number of handler executions during the current hold; it drops back to
        // 0 when the button is released.
        if (!_dic.ContainsKey(go) || onPressedHandler == null)
        {
            return 0;
        }

        List<PressItem> pressItems = _dic[go];

        PressItem pressItem = null;

        for (int i = pressItems.Count - 1; i >= 0; i--)
        {
            pressItem = pressItems[i];

            if (pressItem.OnPressedHandler.Method.Name == onPressedHandler.Method.Name
                && pressItem.OnPressedHandler.Target == onPressedHandler.Target)
            {
                return pressItem.Count;
            }
        }

        return 0;
    }

    /// <summary>
    /// 按扭按下并且执行次数
    /// </summary>
    public int Count(int uid)
    {
        foreach (KeyValuePair<GameObject, List<PressItem>> kv in _dic)
        {
            List<PressItem> pressItems = _dic[kv.Key];

            PressItem pressItem = null;

            for (int i = pressItems.Count - 1; i >= 0; i--)
            {
                pressItem = pressItems[i];

                if (pressItem.Uid == uid)
                {
                    return pressItem.Count;
                }
            }
        }

        return 0;
    }

    #endregion
}

/**
 *  单个按扭事件
 */
public class PressItem
{
    /**
     *  按下判定时间
     */
    private const float PRESS_TIME = 0.3f;

    /**
     *  鼠标移动判定距离
     */
    private const float MOVE_DISTANCE = 15f;

    /**
     *  未记录的鼠标位置
     */
    private static readonly Vector3 NO_POSITION = new Vector3(-999999f, -999999f, -999999f);

    /// <summary>
    /// Target, handler and the timing fields are rewritten on each Init, so a reused item takes the
    /// settings of the latest registration.
    /// </summary>
    public GameObject Target;
    public Callback<GameObject, bool, MouseAction> OnPressedHandler;
    public ActionParamer Paramer;
    /// <summary>
    /// Interval is the repeat period and Dealy the wait before the first repeat, both in seconds,
    /// passed straight to TimerInterval for Press items.
    /// </summary>
    public float Interval;
    public float Dealy;
    public ExecuteType ExecuteType;

    /// <summary>
    /// Set once a timed Press execution runs during the current hold; the release callback uses it
    /// to tell a short tap from a held press.
    /// </summary>
    private bool _executePressed;
    private MouseAction _MouseAction;
    private int _uid;
    private int _count;
    private float _time;
    /// <summary>
    /// Starts at the NO_POSITION sentinel, meaning no press position is recorded yet, and is put
    /// back to it after each normal release.
    /// </summary>
    private Vector3 _mousePosition = NO_POSITION;

    /// <summary>
    /// The default uid of -1 marks items the manager never stored.
    /// </summary>
    public PressItem(int uid = -1)
    {
        _uid = uid;
    }

    public int Uid
    {
        get { return _uid; }
    }

    public int Count
    {
        get { return _count; }
    }

    /// <summary>
    /// Seconds since the latest press began, read on release to split Click from Press for All and
    /// PressOrClick.
    /// </summary>
    public float PassTime
    {
        get { return Time.time - _time; }
    }

    /// <summary>
    /// Distinct per item because uids are distinct, e.g. a target named "Btn" with uid 3 gives
    /// "Btn_3"; the same key adds and clears the item's timer.
    /// </summary>
    private string TimerKey
    {
        get { return Target.name + "_" + _uid; }
    }

    public void Init(GameObject target, Callback<GameObject, bool, MouseAction> onPressedHandler, float interval = 0.3f, float dealy = 0.5f, ActionParamer paramer = null, ExecuteType executeType = ExecuteType.Press)
    {
        Target = target;
        OnPressedHandler = onPressedHandler;
        Interval = interval;
        Dealy = dealy;
        Paramer = paramer;
        this.ExecuteType = executeType;

        // Removing before adding keeps exactly one subscription even when Init runs again for a
        // reused item.
        UIEventListener.Get(Target).onPress -= OnBtnPressHandler;
        UIEventListener.Get(Target).onPress += OnBtnPressHandler;
    }

    private void OnBtnPressHandler(GameObject go, bool isPressed)
    {
        // Records the screen position at press so later movement can be measured from it.
        if (_mousePosition == NO_POSITION)
        {
            _mousePosition = Input.mousePosition;
        }

        if (isPressed)
        {
            _time = Time.time;
            _executePressed = false;

            if (this.ExecuteType == ExecuteType.Click)
            {
                // Click items fire at once on press with isPressed true, then again on release
                // with false.
                _MouseAction = MouseAction.Click;
                ExecuteHandler();
            }
            else if (this.ExecuteType == ExecuteType.Press)
            {
                _MouseAction = MouseAction.Press;

                // Keeps a second timer from being scheduled while a hold is already counting.
                if (_count == 0)
                {
                    // Repeats every Interval seconds after Dealy seconds; the trailing 0 is passed
                    // for Press, while All passes 1.
                    Singleton<TimerInterval>.Instance.Add(TimerKey, ExecuteHandler, Interval, Dealy, 0);
                }
            }
            else if (this.ExecuteType == ExecuteType.All)
            {
                if (_count == 0)
                {
                    // All and PressOrClick wait PRESS_TIME, 0.3 s, before reporting a Press
                    // execution; a release before then clears the timer in Reset, so nothing
                    // fires.
                    Singleton<TimerInterval>.Instance.Add(TimerKey, DealyExecuteHandler, 0f, PRESS_TIME, 1);
                }
            }
            else if (this.ExecuteType == ExecuteType.PressOrClick && _count == 0)
            {
                Singleton<TimerInterval>.Instance.Add(TimerKey, DealyExecuteHandler, 0f, PRESS_TIME, 0);
            }

            // Press events stop here; everything below handles the release.
            return;
        }

        // Clearing the count and the timer first stops any pending repeat before the release
        // callback runs.
        Reset();

        if (OnPressedHandler == null)
        {
            return;
        }

        //滑动
        if (IsMouseMoved)
        {
            // A release more than MOVE_DISTANCE pixels from the press point on either axis is
            // reported as a Slide instead of the item's normal release action.
            OnPressedHandler(go, false, MouseAction.Slide);
            _mousePosition = NO_POSITION;
            return;
        }

        if (this.ExecuteType == ExecuteType.Click)
        {
            OnPressedHandler(go, false, MouseAction.Click);
        }
        else if (this.ExecuteType == ExecuteType.Press)
        {
            // isPressed is true only if the timer never fired: with Dealy 0.3, a release after 0.1
            // s gives true so the handler still sees one activation, while a release after 1 s
            // gives false because repeats already ran.
            OnPressedHandler(go, !_executePressed, MouseAction.Press);
        }
        else if (this.ExecuteType == ExecuteType.All || this.ExecuteType == ExecuteType.PressOrClick)
        {
            // Held time decides the action: a release after 0.5 s gives Press, after 0.2 s gives
            // Click.
            OnPressedHandler(go, false, PassTime > PRESS_TIME ? MouseAction.Press : MouseAction.Click);
        }

        _mousePosition = NO_POSITION;
    }

    private void DealyExecuteHandler()
    {
        _MouseAction = MouseAction.Press;
        ExecuteHandler();
    }

    /// <summary>
    /// Shared by the immediate Click path and the timer paths; moving past the threshold cancels
    /// the timer and skips both counting and the callback.
    /// </summary>
    private void ExecuteHandler()
    {
        if (IsMouseMoved)
        {
            Singleton<TimerInterval>.Instance.Clear(TimerKey);
            return;
        }

        // Only Press actions mark the hold as executed, so a Click never changes the release
        // argument.
        if (_MouseAction == MouseAction.Press)
        {
            _executePressed = true;
        }

        // Counted before the callback runs, so a handler that reads Count during the call sees its
        // own execution included.
        _count++;

        if (OnPressedHandler != null)
        {
            OnPressedHandler(Target, true, _MouseAction);
        }
    }

    private bool IsMouseMoved
    {
        get
        {
            Vector3 current = Input.mousePosition;
            // Each axis is tested on its own rather than as a true distance: a move of 10 px on
            // both axes stays under the 15 px threshold.
            return Mathf.Abs(_mousePosition.x - current.x) > MOVE_DISTANCE
                || Mathf.Abs(_mousePosition.y - current.y) > MOVE_DISTANCE;
        }
    }

    private void Reset()
    {
        _count = 0;
        Singleton<TimerInterval>.Instance.Clear(TimerKey);
    }

    /// <summary>
    /// After this the item no longer receives press events and its timer is gone.
    /// </summary>
    public void Clear()
    {
        Reset();
        UIEventListener.Get(Target).onPress -= OnBtnPressHandler;
    }
}
