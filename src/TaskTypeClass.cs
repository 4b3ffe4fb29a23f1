/*
 * Represents one collapsible task category: a clickable header with title, arrow and red dot, plus
 * one TaskInfoGrid row per task of its type. setData stores the type, sets the title and dot, and
 * builds the rows in collapsed form. A header click reports the type through OnClickCallBack, and
 * TaskManager answers by calling SetTaskContentState to expand or collapse. Every toggle and every
 * post-award rebuild broadcasts RefreshScroll so the panel's table repositions. The red dot is
 * rechecked whenever a new-task or award message arrives.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务分类
/// </summary>
public class TaskTypeClass : MonoBehaviour
{
    /// <summary>
    /// 三角--图片
    /// </summary>
    public UISprite sanjiaoPic;

    /// <summary>
    /// 类型名称
    /// </summary>
    public UILabel typeName;

    /// <summary>
    /// 蓝色背景
    /// </summary>
    public UISprite bgBlue;

    /// <summary>
    /// 白色背景
    /// </summary>
    public UISprite bgWhite;

    /// <summary>
    /// 任务类容
    /// </summary>
    public Transform taskInfoContent;

    /// <summary>
    /// 类型名字部分
    /// </summary>
    public GameObject headPic;

    /// <summary>
    /// 获取未完成任务
    /// </summary>
    public UISprite redPoint;

    /// <summary>
    /// 创建的任务预置体
    /// </summary>
    public TaskInfoGrid taskInfoGrid;

    /// <summary>
    /// 任务格子
    /// </summary>
    private TaskInfoGrid _taskInfoGrid;

    public UIGrid grid;

    /// <summary>
    /// Sum of 66 per row from the latest build, used to grow the background heights.
    /// </summary>
    private int _height;

    /// <summary>
    /// 每个类型中的任务数据
    /// </summary>
    private List<TaskModel> _taskModelList;

    /// <summary>
    /// 任务分类的类型
    /// </summary>
    [HideInInspector]
    public int _type;

    /// <summary>
    /// 返回点击该游戏的类型
    /// </summary>
    public Callback<int> OnClickCallBack;

    private TaskContentState CurrentState;

    /// <summary>
    /// Starts at -180, so the first toggle sets the arrow to 0 degrees. Each later toggle adds
    /// another 180.
    /// </summary>
    private float ratation = -180;

    private List<TaskInfoGrid> _gridList = new List<TaskInfoGrid>();


    /// <summary>
    /// 当前状态
    /// </summary>
    public TaskContentState currentState
    {
        get
        {
            return CurrentState;
        }
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    public List<TaskInfoGrid> gridList
    {
        get
        {
            return _gridList;
        }
    }

    void OnEnable()
    {
        UIEventListener.Get(headPic).onClick = OnClickHandler;
        //监听是否由新任务
        Messenger.AddListener(TaskChannel.Get(TaskMsg.ReadNewTaskMsg), FreshRedPointState);
        //刷新状态红点
        Messenger<game.module.task.S2CGetAward>.AddListener(TaskChannel.Get(TaskMsg.GetTaskAward), FreshRedPointState);
    }



    //判断红点状态刷新
    // The parameterless form is the Messenger listener; adding and removing it name the same method.
    private void FreshRedPointState() { FreshRedPointState(null); }
    private void FreshRedPointState(game.module.task.S2CGetAward msg = null)
    {
        // The dot is hidden through alpha rather than deactivation, so it keeps its place in the
        // layout.
        if (Singleton<TaskCore>.Instance.hasNewTask(this._type))
        {
            redPoint.alpha = 1;
        }
        else
        {
            redPoint.alpha = 0;
        }
    }

    /// <summary>
    /// 名称点击状态
    /// </summary>
    /// <param name="aa"></param>
    private void OnClickHandler(GameObject aa)
    {
        //返回点击Id
        if (OnClickCallBack != null)
        {
            OnClickCallBack(_type);
        }
    }

    /// <summary>
    /// 设置下拉状态
    /// </summary>
    /// <param name="doTween"></param>
    public void SetTaskContentState(bool doTween = false)
    {
        // The arrow turns by 180 degrees on every call, whichever way the state flips.
        ratation += 180;
        sanjiaoPic.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, ratation));

        switch (CurrentState)
        {
            // Expanding restores full vertical scale on both backgrounds, shows every row and
            // moves it to the position saved in postionV3.
            case TaskContentState.up:
                CurrentState = TaskContentState.down;
                this.bgBlue.transform.localScale = this.bgWhite.transform.localScale = new Vector3(1, 1, 1); //上来先设置下拉状态
                foreach (var item in _gridList)
                {
                    NGUITools.SetActive(item.gameObject, true);
                    item.transform.localPosition = (item.postionV3);
                }
                break;
            // Collapsing flattens both backgrounds to zero y scale, hides every row and stacks the
            // rows at the origin.
            case TaskContentState.down:
                CurrentState = TaskContentState.up;
                this.bgBlue.transform.localScale = this.bgWhite.transform.localScale = new Vector3(1, 0, 1); //收起来先设置收起状态
                foreach (var item in _gridList)
                {
                    NGUITools.SetActive(item.gameObject, false);
                    item.transform.localPosition = new Vector3(0, 0, 0);
                }
                break;
        }
        RefreshScroll();
    }

    private void RefreshScroll()
    {
        Messenger.Invoke(TaskChannel.Get(TaskMsg.RefreshScroll));
    }

    /// <summary>
    /// 领取奖励后刷新本任务类的内容--只领取时更新
    /// </summary>
    public void RefreshTaskContent(game.module.task.S2CGetAward msg)
    {
        int _sNowTaskType = (msg.task_type);
        // Only the header whose type matches the award reply rebuilds. Its rows come back expanded
        // and its first task is selected.
        if (_sNowTaskType == this._type)
        {
            DeleteTaskGird();
            CreateTaskGird(true);
            RefreshScroll();
        }
    }

    public void setData(int type)
    {
        this._type = type;
        this.typeName.text = Singleton<TaskManager>.Instance.TitleName(type);
        // _type must be set before the red-dot check and before CreateTaskGird, since both look
        // tasks up by it.
        FreshRedPointState(null);
        CreateTaskGird(false);
    }


    /// <summary>
    /// 移除之前的任务grid
    /// </summary>
    private void DeleteTaskGird()
    {
        for (int i = 0; i < _gridList.Count; i++)
        {
            Destroy(gridList[i].gameObject);
        }
        _gridList.Clear();
        this.bgBlue.transform.localScale = this.bgWhite.transform.localScale = new Vector3(1, 0, 1);
        // Heights go back to 0 because CreateTaskGird adds to them with += rather than assigning.
        bgBlue.height = bgWhite.height = 0;
    }

    private void CreateTaskGird(bool isFromGetAward)
    {
        _taskModelList = Singleton<TaskCore>.Instance.getTaskInfo(this._type);
        //根据任务类型取得总任务数量
        _height = 0;
        for (var i = 0; i < _taskModelList.Count; i++)
        {

            GameObject obj = Instantiate(taskInfoGrid.gameObject) as GameObject;
            // A first build (false) leaves rows inactive at the origin until the header expands. A
            // rebuild after an award shows them in place at once.
            obj.SetActive(isFromGetAward);
            obj.transform.parent = this.taskInfoContent;
            obj.transform.localPosition = isFromGetAward ? new Vector3(0, -45.6f - 66 * i, 0) : new Vector3(0, 0, 0);
            obj.transform.localScale = Vector3.one;

            _taskInfoGrid = obj.GetComponent<TaskInfoGrid>();
            _gridList.Add(_taskInfoGrid);
            _taskInfoGrid.SetData(_taskModelList[i], i, this._type);
            // Row i sits at y = -45.6 - 66 * i, for example -45.6 for row 0 and -177.6 for row 2.
            // Expanding moves rows back to this saved position.
            _taskInfoGrid.postionV3 = new Vector3(0, -45.6f - 66 * i, 0);
            _height += 66;
        }
        // The blue background grows by rows * 66 - 20 and the white by rows * 66 + 5. For 3 rows
        // starting from 0 height, that gives 178 and 203.
        this.bgBlue.height += _height - 20;
        this.bgWhite.height += _height + 5;
        this.bgBlue.transform.localScale = this.bgWhite.transform.localScale = isFromGetAward ? new Vector3(1, 1, 1) : new Vector3(1, 0, 1);
        if (isFromGetAward && _taskModelList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }
        // A type with no tasks broadcasts the blank task, which clears the panel's details.
        if (_taskModelList.Count == 0)
        {
            Singleton<TaskManager>.Instance.ClickNullTask();
        }
    }

    private void Clear()
    {
        // This only empties the list. The row objects are destroyed by DeleteTaskGird, not here.
        this._gridList.Clear();
    }

    private void OnDestroy()
    {
        Clear();
    }

    private void OnDisable()
    {
        //移除任务监听
        Messenger.RemoveListener(TaskChannel.Get(TaskMsg.ReadNewTaskMsg), FreshRedPointState);
        //刷新状态红点
        Messenger<game.module.task.S2CGetAward>.RemoveListener(TaskChannel.Get(TaskMsg.GetTaskAward), FreshRedPointState);
    }
}
