/*
 * Drives the task panel's detail area and its claim-or-go button. While enabled, it listens for
 * grid clicks, award replies and scroll refresh requests. On disable it removes those listeners,
 * destroys the category headers through TaskManager and blanks the detail view. ShowTaskInfo fills
 * the description, target, progress and reward boxes, then labels and enables the button from
 * TaskCore.curTask_CanGet. Pressing the button uses the same flag to either send a claim request
 * or travel to the current task. An award reply rebuilds the TaskTypeItem list and then opens the
 * reward popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务面板
/// </summary>
public class TaskPanel : BasePanelScript
{
    public GameObject CloseBtn;

    /// <summary>
    /// 任务类型
    /// </summary>
    public TaskTypeClass taskTypeClass;

    public Transform tranTypeGrid;


    /// <summary>
    /// 菜单表格
    /// </summary>
    public UITable table;


    /// <summary>
    /// 滚动条 
    /// </summary>
    public UIScrollBar scrollBar;

    /// <summary>
    /// 任务描述
    /// </summary>
    public UILabel taskDescrition;

    /// <summary>
    /// 任务目标
    /// </summary>
    public UILabel taskTarget;

    /// <summary>
    /// 任务进度
    /// </summary>
    public UILabel taskProgress;

    /// <summary>
    /// 任务奖励显示
    /// </summary>
    public UIGrid grid;

    /// <summary>
    /// 任务前往 or 领取
    /// </summary>
    public UILabel getOrGo;

    public GameObject getOrGo_Btn;

    public TaskTypeItem m_pTaskTypeItem;

    /// <summary>
    /// Holds the id of the task on display, or -1 when none is shown. ShowTaskInfo uses it to skip
    /// redrawing the same task.
    /// </summary>
    private int currentShowTaskId;
    /// <summary>
    /// Reused buffer for the reward popup. It is filled per reply and emptied right after the popup
    /// is shown.
    /// </summary>
    private List<ItemStruct> awardList = new List<ItemStruct>();
    /// <summary>
    /// Holds the ItemBoxes created in the reward grid, so ClearAward can destroy exactly those.
    /// </summary>
    private List<ItemBox> _itemList = new List<ItemBox>();

    public void OnEnable()
    {
        Singleton<NameManager>.Instance.SetName(getOrGo_Btn, "taskAward_Btn");
        Singleton<NameManager>.Instance.SetName(CloseBtn, "taskClose_Btn");
        Messenger<TaskModel>.AddListener(TaskChannel.Get(TaskMsg.TaskGridClick), ShowTaskInfo);
        Messenger<game.module.task.S2CGetAward>.AddListener(TaskChannel.Get(TaskMsg.GetTaskAward), RefreshTaskContent);
        Messenger.AddListener(TaskChannel.Get(TaskMsg.RefreshScroll), OnRefreshScrollHandler);
    }

    void Start()
    {
        UIEventListener.Get(CloseBtn).onClick = OnCloseHandler;
        UIEventListener.Get(getOrGo_Btn).onClick = OnGoOrGetHandler;
    }

    private void OnDisable()
    {
        Messenger<TaskModel>.RemoveListener(TaskChannel.Get(TaskMsg.TaskGridClick), ShowTaskInfo);
        Messenger<game.module.task.S2CGetAward>.RemoveListener(TaskChannel.Get(TaskMsg.GetTaskAward), RefreshTaskContent);
        Messenger.RemoveListener(TaskChannel.Get(TaskMsg.RefreshScroll), OnRefreshScrollHandler);
        // Disabling the panel also tears down every category header. A later enable therefore
        // needs the headers to be built again.
        Singleton<TaskManager>.Instance.OnDestroy();
        ClearAll();
    }
    private void ClearAll()
    {
        currentShowTaskId = -1;
        this.taskDescrition.text = string.Empty;
        this.taskTarget.text = string.Empty;
        this.taskProgress.text = string.Empty;
        ClearAward();
        getOrGo_Btn.gameObject.SetActive(false);
    }
    private void RefreshTaskContent(game.module.task.S2CGetAward msg)
    {
        // The list is rebuilt first. That rebuild selects its first row, which raises
        // TaskGridClick and refreshes the details before the popup appears.
        m_pTaskTypeItem.RefreshTaskContent(msg);
        //显示奖励
        ShowAwardItems(msg);
    }
    /// <summary>
    /// 领取奖励显示道具提示界面
    /// </summary>
    /// <param name="msg"></param>
    private void ShowAwardItems(game.module.task.S2CGetAward msg)
    {
        // The task's reward string is split into entries by CFTools.GetList. Each entry is split
        // on '|', and its first two numbers become item id and count, so an entry "1001|5" becomes
        // ItemStruct(1001, 5).
        string s = CTable<int, TaskModel, TaskList>.Find(msg.task_id).reward;
        List<string> ss = CFTools.GetList(s);
        for (int index = 0; index < ss.Count; index++)
        {
            List<int> award = CFTools.AddIntList(ss[index], '|');
            int itemId = award[0];
            int itemNum = award[1];
            awardList.Add(new ItemStruct(itemId, itemNum));
        }
        AwardListPanel.Instance.Show(awardList, null);
        // Emptying the buffer after Show keeps items from one reply out of the next.
        awardList.Clear();
    }
    /// <summary>
    /// 外部调用 刷新面板
    /// </summary>
    public void RefreshPanel()
    {
        Debug.Log("我在刷新任务面板");
        m_pTaskTypeItem.RefreshItem();
    }

    private void InitTaskView()
    {
        //任务面板默认是隐藏按钮
        getOrGo_Btn.gameObject.SetActive(false);

        // One header is created per entry of TaskCore.task_typeList, in that order, before
        // WhichOneOpen chooses which one to open.
        table.padding.x = 5f;
        for (int i = 0; i < Singleton<TaskCore>.Instance.task_typeList.Count; i++)
        {
            Singleton<TaskManager>.Instance.Init(Singleton<TaskCore>.Instance.task_typeList[i], this.table);
        }
        Singleton<TaskManager>.Instance.WhichOneOpen();
        // The scrollbar is moved back to the top 0.1 seconds later through TimerAction, after the
        // headers have been created and one opened.
        SingletonUnity<TimerAction>.Instance.DoAction(0.1f, ResetScrollBar);
    }

    private void ResetScrollBar()
    {
        scrollBar.value = 0;
    }

    /// <summary>
    /// Raised whenever a TaskTypeClass expands, collapses or rebuilds, so the table re-lays its
    /// headers.
    /// </summary>
    public void OnRefreshScrollHandler()
    {
        table.Reposition();

    }
    private void ShowTaskInfo(TaskModel data)
    {
        // An id above zero is a real task. Anything else, such as the blank model from
        // ClickNullTask, clears the detail view.
        if (data.id > 0)
        {
            // Re-selecting the task already on display returns here, so its text, rewards and
            // button state are not refreshed.
            if (data.id == currentShowTaskId)
            {
                return;
            }
            getOrGo_Btn.gameObject.SetActive(true);

            taskDescrition.text = Locallanguage.Get(data.describe);
            taskTarget.text = Locallanguage.Get(data.target);
            // Progress reads as "current/target", taken from the two getTaskProgress overloads.
            taskProgress.text = Singleton<TaskCore>.Instance.getTaskProgress(data.id).task_pro + "/" + Singleton<TaskCore>.Instance.getTaskProgress(data);
            showAward(data);
            // The condition is looked up by TaskCore.curTask_Id rather than data.id. For the three
            // listed conditions the progress text is blanked.
            int target = CTable<int, TaskModel, TaskList>.Find(Singleton<TaskCore>.Instance.curTask_Id).condition; ;
            if (target == (int)TaskType.ASKFORHELP || target == (int)TaskType.REDTOWEN || target == (int)TaskType.BATTLEHAVE)
            {
                this.taskProgress.text = string.Empty;
            }
            // A flag of 1 means the award can be claimed: the button shows ta_09 and is enabled.
            // Otherwise it shows ta_10, except for ASKFORHELP tasks, which show bu_020 with the
            // button grayed and unclickable.
            if (Singleton<TaskCore>.Instance.curTask_CanGet == 1)
            {
                getOrGo.text = Locallanguage.Get("ta_09");
                SetGetOrGoBtnEnable(true);
            }
            else
            {
                getOrGo.text = Locallanguage.Get("ta_10");
                if(data.condition == (int)TaskType.ASKFORHELP)
                {
                    getOrGo.text = Locallanguage.Get("bu_020");
                    SetGetOrGoBtnEnable(false);
                }else
                {
                    SetGetOrGoBtnEnable(true);
                }
            }
            currentShowTaskId = data.id;
        }
        else
        {
            ClearAll();
            currentShowTaskId = -1;
        }
    }
    /// <summary>
    /// 显示物品
    /// </summary>
    /// <param name="data"></param>
    private void showAward(TaskModel data)
    {
        // Earlier boxes are destroyed first, so the grid shows only this task's rewards. One box
        // is made per reward entry, and an EXP box is added last when exp is above zero.
        ClearAward();
        List<string> arr = CFTools.GetList(data.reward);
        for (int i = 0; i < arr.Count; i++)
        {
            int id = CFTools.AddIntList(arr[i], '|')[0];
            int num = CFTools.AddIntList(arr[i], '|')[1];
            ItemBox box = Singleton<HudManager>.Instance.CreateItemBox(grid.transform, Vector3.zero, false);
            box.transform.localPosition = new Vector3(0, 0, 0);
            box.ChangeData(id, num, GridItemNumType.Custom);
            _itemList.Add(box);
        }
        //显示经验
        if (data.exp > 0)
        {
            ItemBox box2 = Singleton<HudManager>.Instance.CreateItemBox(grid.transform, Vector3.zero, false);
            box2.transform.localPosition = new Vector3(0, 0, 0);
            box2.ChangeData((int)EnumItemId.EXP, data.exp, GridItemNumType.Custom);
            _itemList.Add(box2);
        }
        // The grid is enabled before Reposition so the new boxes are laid out in a row.
        grid.enabled = true;
        grid.Reposition();
    }
    private void ClearAward()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            Destroy(_itemList[i].gameObject);
        }
        _itemList.Clear();
    }
    //关闭面板
    private void OnCloseHandler(GameObject obj)
    {
        currentShowTaskId = -1;
        UIManager.mInstance.Close();
        Singleton<BacktrackManager>.Instance.Back(Transition.STACK);
    }
    //前往 or领取
    private void OnGoOrGetHandler(GameObject obj)
    {
        // This reads the same flag ShowTaskInfo used to label the button, so the action matches
        // the label.
        if (Singleton<TaskCore>.Instance.curTask_CanGet == 1)
        {
            Singleton<TaskCore>.Instance.SendC2SGetAward();
        }
        else
        {
            Singleton<TaskModuleMapCore>.Instance.Go(Singleton<TaskCore>.Instance.curTask_Id);
        }
    }

    /// <summary>
    /// Graying alone does not block clicks. The BoxCollider is also switched off, so a disabled
    /// button ignores input.
    /// </summary>
    private void SetGetOrGoBtnEnable(bool enable)
    {
        if(enable == false)
        {
            PictureGrayOrBright.Gray(getOrGo_Btn.gameObject);
        }else
        {
            PictureGrayOrBright.Normal(getOrGo_Btn.gameObject);
        }
        BoxCollider bc = getOrGo_Btn.GetComponent<BoxCollider>();
        bc.enabled = enable;
    }
}
