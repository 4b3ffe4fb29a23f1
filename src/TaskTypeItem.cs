/*
 * Shows tasks through three tabs, for achievement, daily and weekly tasks. The tabs map by
 * position to entries 0, 1 and 2 of TaskCore.task_typeList. Clicking a tab tweens the selection
 * marker to it, rebuilds the rows under m_pGrid for that type, and selects the first row or
 * broadcasts an empty task. On enable, a default type is chosen with the same priority TaskManager
 * uses; on disable, the rows are destroyed. m_ntype records the type on display, and RefreshItem
 * and RefreshTaskContent rebuild that type.
 */
using System.Collections.Generic;
using UnityEngine;

//  任务组显示图
public class TaskTypeItem : MonoBehaviour
{
    //  任务类型成就
    public UILabel m_pAchievement;

    //  任务类型日常
    public UILabel m_pDailyMusDo;

    //  任务类型周常
    public UILabel m_pWeekDaily;

    //  红点组
    public List<UISprite> m_phongdian;

    //  该项显示无任务文本
    public UILabel m_pNoTask;

    //  选择标签
    public UISprite m_pSelectLab;

    //  任务内容
    public UISprite m_pTaskContentSpr;

    //  滚动视图
    public UIScrollView m_pScrollView;

    //  表格容器
    public UIGrid m_pGrid;

    // 任务预设物
    public TaskInfoGrid m_pTaskInfoGrid;

    // 任务类型列表
    private List<TaskModel> _taskModelList;

    private int _height;

    // 任务预设列表
    private List<TaskInfoGrid> _gridList = new List<TaskInfoGrid>();

    //  记录 有未领取的任务
    List<int> m_pHasNoGetAwardList = new List<int>();

    //  记录 有新任务
    List<int> m_pHasNoReadTaskList = new List<int>();

    // 任务类型
    [HideInInspector]
    public int m_ntype = 0;

    // 旋转
    private float ratation = -180;

    private void OnEnable()
    {
        UIEventListener.Get(m_pAchievement.gameObject).onClick = OnAchievementClickHandler;
        UIEventListener.Get(m_pDailyMusDo.gameObject).onClick = OnDailyMusDoClickCallBack;
        UIEventListener.Get(m_pWeekDaily.gameObject).onClick = OnWeekDailyClickCallBack;
        Messenger.AddListener(TaskChannel.Get(TaskMsg.ReadNewTaskMsg), FreshRedPointState);
        // Listeners are attached before the default content opens, so the red dots are live from
        // the first build.
        Init();
    }

    private void OnDisable()
    {
        //移除任务监听
        Messenger.RemoveListener(TaskChannel.Get(TaskMsg.ReadNewTaskMsg), FreshRedPointState);
        Clear();
    }

    #region // 初始化操作
    private void Init()
    {
        // 默认打开的任务类型
        WhichOneOpenContent();
    }
    #endregion

    /// <summary>
    /// 判断红点状态刷新
    /// </summary>
    /// <param name="msg"></param>
    // The parameterless form is the Messenger listener; adding and removing it name the same method.
    private void FreshRedPointState() { FreshRedPointState(null); }
    private void FreshRedPointState(game.module.task.S2CGetAward msg = null)
    {
        // Dot i stands for task_typeList[i]. m_phongdian therefore needs at least as many entries
        // as task_typeList, or indexing throws.
        for (int i = 0; i < Singleton<TaskCore>.Instance.task_typeList.Count; i++)
        {

            if (Singleton<TaskCore>.Instance.hasNewTask(Singleton<TaskCore>.Instance.task_typeList[i]))
            {
                m_phongdian[i].gameObject.SetActive(true);
            }
            else
            {
                m_phongdian[i].gameObject.SetActive(false);
            }
        }
    }

    #region // 成就任务 读取设置 以及显示操作
    private void OnAchievementClickHandler(GameObject target)
    {
        m_ntype = Singleton<TaskCore>.Instance.task_typeList[0];
        // The marker slides to the clicked tab in world space over 0.5 seconds with easeOutCirc.
        iTween.MoveTo(m_pSelectLab.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.5f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", this.m_pSelectLab.gameObject));
        // This tab builds task_typeList[0], the same type stored in m_ntype.
        CreateTaskGird(false, Singleton<TaskCore>.Instance.task_typeList[0]);
        // The rows built above are already active. This call only re-activates them.
        SetTaskContentState();
        // As in the other tabs, the first row is selected when one exists; an empty type
        // broadcasts a blank task instead.
        if (_gridList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }
        else
        {
            ClickNullTask();
        }
    }
    #endregion

    #region // 日常任务 读取设置 以及显示操作
    private void OnDailyMusDoClickCallBack(GameObject target)
    {
        m_ntype = Singleton<TaskCore>.Instance.task_typeList[1];
        iTween.MoveTo(this.m_pSelectLab.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.5f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", m_pSelectLab.gameObject));
        CreateTaskGird(false, Singleton<TaskCore>.Instance.task_typeList[1]);
        SetTaskContentState();
        if (_gridList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }
        else
        {
            ClickNullTask();
        }
    }
    #endregion

    #region // 周常任务 读取设置 以及显示操作
    private void OnWeekDailyClickCallBack(GameObject target)
    {
        m_ntype = Singleton<TaskCore>.Instance.task_typeList[2];
        iTween.MoveTo(this.m_pSelectLab.gameObject, iTween.Hash("position", target.transform.position, "islocal", false, "time", 0.5f, "easetype", iTween.EaseType.easeOutCirc, "oncompletetarget", m_pSelectLab.gameObject));
        CreateTaskGird(false, Singleton<TaskCore>.Instance.task_typeList[2]);
        SetTaskContentState();
        if (_gridList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }
        else
        {
            ClickNullTask();
        }
    }
    #endregion

    /// <summary>
    /// 任务没有类表---目前策划需要默认选中之前选中的任务类型
    /// </summary>
    public void ClickNullTask()
    {
        Messenger<TaskModel>.Invoke(TaskChannel.Get(TaskMsg.TaskGridClick), new TaskModel());
        // Clears the current task the same way TaskManager.ClickNullTask does.
        Singleton<TaskCore>.Instance.curTask_Id = -1;
    }

    /// <summary>
    /// 外部调用 刷新内容
    /// </summary>
    public void RefreshItem()
    {
        // The shown type is rebuilt without auto-selection, so the first row is selected here
        // instead.
        CreateTaskGird(false, m_ntype);
        if (_gridList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }
        else
        {
            ClickNullTask();
        }
    }

    #region 设置标签以及 根据类型显示

    private void CreateTaskGird(bool isFromGetAward, int _type)
    {
        // Previous rows are destroyed first, so rows from the last type never mix with the new
        // ones.
        Clear();

        this._taskModelList = Singleton<TaskCore>.Instance.getTaskInfo(_type);

        _height = 0;


        //总共多少条任务数据
        for (var i = 0; i < _taskModelList.Count; i++)
        {
            GameObject obj = Instantiate(m_pTaskInfoGrid.gameObject) as GameObject;
            obj.SetActive(isFromGetAward);
            obj.transform.parent = this.m_pGrid.transform;
            // The second SetActive overrides the first, so every row is active whatever
            // isFromGetAward is. Each row is named by its index.
            obj.gameObject.SetActive(true);
            obj.name = i.ToString();
            // Rows stack 66 units apart from y = 0, so row 3 sits at -198.
            obj.transform.localPosition = new Vector3(0, -66 * i, 0);
            obj.transform.localScale = Vector3.one;


            TaskInfoGrid grid = obj.GetComponent<TaskInfoGrid>();
            _gridList.Add(grid);
            grid.SetData(_taskModelList[i], i, _type);
            grid.postionV3 = new Vector3(0, (-66 * i), 0);
            _height += 66;
        }
        // The scroll view, its clip offset and the grid are all reset, with the grid at y = -51,
        // so a new list always shows from the top.
        m_pScrollView.ResetPosition();
        this.m_pScrollView.transform.localPosition = Vector3.zero;
        this.m_pScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        this.m_pGrid.transform.localPosition = new Vector3(0, -51, 0);

        //默认选择第一条
        if (isFromGetAward && _taskModelList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }

        FreshRedPointState(null);

        // An empty type also broadcasts the blank task through TaskManager, blanking the panel's
        // details.
        if (_taskModelList.Count == 0)
        {
            Singleton<TaskManager>.Instance.ClickNullTask();
        }
    }
    #endregion

    private void OpenIndexConten(int _type)
    {
        // The marker snaps without a tween: CHENGJIU goes to the achievement tab, RICHANG to
        // daily, XINSHOU to weekly. Any other type leaves the marker where it is.
        switch (_type)
        {
            case (int)TaskTypeMenu.CHENGJIU:
                this.m_pSelectLab.transform.localPosition = this.m_pAchievement.transform.localPosition;
                break;
            case (int)TaskTypeMenu.RICHANG:
                this.m_pSelectLab.transform.localPosition = this.m_pDailyMusDo.transform.localPosition;
                break;
            case (int)TaskTypeMenu.XINSHOU:
                this.m_pSelectLab.transform.localPosition = this.m_pWeekDaily.transform.localPosition;
                break;
            default:
                break;
        }
        m_ntype = _type;
        CreateTaskGird(false, _type);
        SetTaskContentState();
        if (_gridList.Count > 0)
        {
            _gridList[0].OnSelectHandler(null);
        }
        else
        {
            ClickNullTask();
        }
    }

    /// <summary>
    /// 默认内容
    /// </summary>
    public void WhichOneOpenContent()
    {
        m_pHasNoGetAwardList.Clear();
        m_pHasNoReadTaskList.Clear();
        for (int i = 0; i < Singleton<TaskCore>.Instance.task_typeList.Count; i++)
        {
            int type = Singleton<TaskCore>.Instance.task_typeList[i];
            if (Singleton<TaskCore>.Instance.hasNoGetAwardTask(type))
            {
                m_pHasNoGetAwardList.Add(type);
            }
            if (Singleton<TaskCore>.Instance.hasNoReadTask(type))
            {
                m_pHasNoReadTaskList.Add(type);
            }
        }

        // The same priority as TaskManager.WhichOneOpen applies: unclaimed award, then unread,
        // then type 1 if it has tasks, else CHENGJIU. With types 0, 1 and 7, where 7 has an
        // unclaimed award, type 7 opens.
        if (m_pHasNoGetAwardList.Count > 0)
        {
            OpenIndexConten(m_pHasNoGetAwardList[0]);
        }
        else
        {
            if (m_pHasNoReadTaskList.Count > 0)
            {
                OpenIndexConten(m_pHasNoReadTaskList[0]);
            }
            else
            {
                int hasNewTaskType = 1;//新手宠物
                if (Singleton<TaskCore>.Instance.getTaskCount(hasNewTaskType) > 0)
                {
                    OpenIndexConten(hasNewTaskType);
                }
                else
                {
                    OpenIndexConten((int)TaskTypeMenu.CHENGJIU);
                }
            }
        }
    }

    /// <summary>
    /// 领取奖励后刷新任务内容--只领取时更新
    /// </summary>
    public void RefreshTaskContent(game.module.task.S2CGetAward msg)
    {
        int _sNowTaskType = (msg.task_type);
        // A reply for a type not on display changes nothing here.
        if (_sNowTaskType == this.m_ntype)
        {
            CreateTaskGird(true, this.m_ntype);
        }
    }

    public void SetTaskContentState()
    {
        // Every current row is made active. ratation only advances by 180.
        ratation += 180;
        foreach (var item in _gridList)
        {
            NGUITools.SetActive(item.gameObject, true);
        }
    }

    private void Clear()
    {
        // Called before each rebuild and on disable. It destroys the row objects and then empties
        // the list.
        for (int i = 0; i < _gridList.Count; i++)
        {
            Destroy(_gridList[i].gameObject);
        }
        _gridList.Clear();
    }

    /// <summary>
    /// 刷新滚动条
    /// </summary>
    private void RefreshScroll()
    {
        Messenger.Invoke(TaskChannel.Get(TaskMsg.RefreshScroll));
    }

}
