/*
 * One row in a task list. It shows a task's localized name, a red dot for unread tasks and a check
 * mark for tasks whose is_award is 1. SetData fills the row and RefreshTaskState reads the server
 * task list. Clicking a row makes it TaskCore's current task, broadcasts TaskGridClick so
 * listening rows re-evaluate their highlight, and requests that an unread task be marked read. A
 * later ReadNewTaskMsg clears the red dot on the row matching TaskCore's current task.
 */
using game.module.task;
using UnityEngine;

public class TaskInfoGrid : MonoBehaviour
{
    public UISprite selectPic;
    public UILabel taskDesLable;
    public UISprite line;
    public UISprite redPoint;
    public UISprite gouPic;
    public TaskModel _data;
    public SelectHandler OnSelect;
    private bool hasRead;
    private bool canGet;
    public Vector3 postionV3;
    /// <summary>
    /// Listeners are added on enable and removed on disable, so disabled rows react neither to
    /// clicks on other rows nor to read notices.
    /// </summary>
    void OnEnable()
    {
        Messenger<TaskModel>.AddListener(TaskChannel.Get(TaskMsg.TaskGridClick), SelectGridState);
        Messenger.AddListener(TaskChannel.Get(TaskMsg.ReadNewTaskMsg), HasReadNewTask);
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnSelectHandler;
    }

    void OnDisable()
    {
        Messenger<TaskModel>.RemoveListener(TaskChannel.Get(TaskMsg.TaskGridClick), SelectGridState);
        Messenger.RemoveListener(TaskChannel.Get(TaskMsg.ReadNewTaskMsg), HasReadNewTask);
    }

    public void SetData(TaskModel data, int index, int type)
    {
        _data = data;
        var TaskInfo = Singleton<TaskCore>.Instance.getTaskProgress(data.id);
        // Takes the initial read state from TaskCore; RefreshTaskState can override it from the
        // server list.
        if (TaskInfo != null) hasRead = (TaskInfo.is_read == 1) ? true : false;

        taskDesLable.text = Locallanguage.Get(data.name);
        RefreshTaskState();
    }

    void HasReadNewTask()
    {
        if(_data.id == Singleton<TaskCore>.Instance.curTask_Id)
        {
            hasRead = true;
            redPoint.alpha = 0;
        }
    }

    void RefreshTaskState()
    {
        // Only the first entry with this task id counts. An awarded task shows the check mark and
        // leaves the red dot as it was. Otherwise the dot shows exactly when is_read is 0. With no
        // matching entry, nothing changes.
        foreach (var item in NetData.mTaskInfoList)
        {
            if(item.task_id == _data.id)
            {
                if(item.is_award == 1)
                {
                    canGet = true;
                    gouPic.alpha = 1;
                }
                else
                {
                    canGet = false;
                    gouPic.alpha = 0;
                    if (item.is_read == 0)
                    {
                        hasRead = false;
                        redPoint.alpha = 1;
                    }
                    else
                    {
                        hasRead = true;
                        redPoint.alpha = 0;
                    }
                }
                break;
            }
        }


    }

    void SetTextColor(bool IsSelecte)
    {
        if (IsSelecte == true)
        {
            selectPic.spriteName = "dsswss";
            // Color channels are written in 0-255 and divided by 255.
            taskDesLable.color = new Color(0/255f, 234/255f, 251/255f);
        }
        else
        {
            taskDesLable.color = new Color(24f / 255f, 194f / 255f, 204f / 255f);
            selectPic.spriteName = "dssw";
        }
    }

    public void hideLine()
    {
        line.alpha = 0;
    }

    public void OnSelectHandler(GameObject target = null)
    {
        SetTextColor(true);
        Debug.Log("点击id"+_data.id);
        Singleton<TaskCore>.Instance.SetCurTaskInfo(_data.id);
        // Rows listening on TaskGridClick, this one included, each set their own highlight from
        // the broadcast task.
        Messenger<TaskModel>.Invoke(TaskChannel.Get(TaskMsg.TaskGridClick), _data);      //改变选中状态
        // hasRead is not changed here; it becomes true only when HasReadNewTask runs. Until then,
        // clicking again sends the request again.
        if(hasRead == false)
        {
            C2SReadNewTaskMsg msg = new C2SReadNewTaskMsg();
            msg.task_id = _data.id;
            msg.task_type = CTable<int, TaskModel, TaskList>.Find(_data.id).tasktype;
            Messenger<C2SReadNewTaskMsg>.Invoke(ClientNetEvent.C2SReadNewTaskMsg.ToString(),msg);
        }
    }

    void SelectGridState(TaskModel data)
    {
        if(data.id == _data.id)
        {
            SetTextColor(true);
        }
        else
        {
            SetTextColor(false);
        }
    }


    public delegate void SelectHandler( TaskInfoGrid aa );
}
