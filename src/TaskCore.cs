/*
 * Holds the task list from the server, filtered and grouped by task type, and handles award and
 * read updates. ReceiveS2CListTask has to run first: it sets _msg, _curTime, NetData.mTaskInfoList
 * and dic_TypeTaskDic. getTaskProgress(int) reads _msg, and most per-type methods index
 * dic_TypeTaskDic directly, so an unknown type throws KeyNotFoundException. SetCurTaskInfo records
 * the chosen task before SendC2SGetAward, whose request uses curTask_Id and curTask_Type. Award
 * replies remove the claimed task and add its follow-up tasks to the shared lists.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.task;

public class TaskCore : Singleton<TaskCore>
{
    /// <summary>
    /// The selected task. SetCurTaskInfo sets the id, type and claim state, and
    /// ReceiveS2CReadNewTaskMsg sets the read flag.
    /// </summary>
    public int curTask_Id = 0;
    public int curTask_CanGet = 0;
    public int curTask_hasRead = 0;
    public int curTask_Type = 0;

    /// <summary>
    /// Server time from the list reply, compared against param1 and param2 in guolueList.
    /// </summary>
    public int _curTime = 0;

    private S2CListTask _msg;

    /// <summary>
    /// Maps a task type from the table to the tasks of that type. task_typeList holds the same
    /// types in the order they were first seen.
    /// </summary>
    private Dictionary<int, List<TaskInfo>> dic_TypeTaskDic = new Dictionary<int, List<TaskInfo>>();

    public List<int> task_typeList = new List<int>();

    private List<TaskModel> _taskTableList = new List<TaskModel>();

    /// <summary>
    /// The list guolueList fills and returns. NetData.mTaskInfoList ends up pointing at this same
    /// object, so clearing it in ReceiveS2CListTask also empties the shared list until it is
    /// refilled.
    /// </summary>
    private List<TaskInfo> _taskInfoList = new List<TaskInfo>();
    //任务条数记录
    public int taskCntTips = 0;

    public TaskCore() { }

    /// <summary>
    /// True if any task of the type is unread (is_read 0) or ready to claim (is_award 1). The type
    /// must already be a key.
    /// </summary>
    public bool hasNewTask(int type)
    {
        for (int i = 0; i < dic_TypeTaskDic[type].Count; i++)
        {
            if (dic_TypeTaskDic[type][i].is_read == 0 || dic_TypeTaskDic[type][i].is_award == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The same test across every task in NetData.mTaskInfoList, regardless of type.
    /// </summary>
    public bool hasNewTask()
    {
        for (int i = 0; i < NetData.mTaskInfoList.Count; i++)
        {
            if (NetData.mTaskInfoList[i].is_read == 0 || NetData.mTaskInfoList[i].is_award == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 功能任务红点新协议刷新
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CTaskCntTips(S2CTaskCntTips msg)
    {
        taskCntTips = msg.task_cnt;
        Messenger.Invoke(TaskChannel.Get(TaskMsg.FunctionTaskRed));
    }


    /// <summary>
    /// 接收任务列表协议
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveS2CListTask(S2CListTask msg)
    {
        // _msg and _curTime must be set before guolueList runs, because the filter calls
        // getTaskProgress, which reads _msg, and compares against _curTime. _taskInfoList is
        // cleared first because the filter only appends to it.
        _msg = msg;
        task_typeList.Clear();
        dic_TypeTaskDic.Clear();
        _taskInfoList.Clear();
        _curTime = _msg.curr_time;
        NetData.mTaskInfoList = guolueList(_msg.taskInfoList);
        foreach (TaskInfo task in NetData.mTaskInfoList)
        {
            int taskType = CTable<int, TaskModel, TaskList>.Find(task.task_id).tasktype;
            if (!dic_TypeTaskDic.ContainsKey(taskType))
            {
                task_typeList.Add(taskType);
                dic_TypeTaskDic[taskType] = new List<TaskInfo>();
            }
            dic_TypeTaskDic[taskType].Add(task);
        }
        Messenger.Invoke(TaskChannel.Get("InitTaskPanel"));
    }

    /// <summary>
    /// Condition 16 keeps at most one task: the first in list order whose progress is not is_award
    /// 2 and whose time window applies. Before param1 it is kept with is_award 0, and from param1
    /// up to but not including param2 it is kept with is_award 1. With param1 60 and param2 80:
    /// time 50 gives 0, time 70 gives 1, and time 80 drops it. Condition 25 is kept only when the
    /// VIP level equals unlockParam and is_award is not 2. Every other condition is kept.
    /// </summary>
    private List<TaskInfo> guolueList(List<TaskInfo> taskInfoList) // 只保留符合10点帖子的体力任务
    {
        bool isAdd = false;
        for (int i = 0; i < taskInfoList.Count; i++)
        {
            TaskModel data = CTable<int, TaskModel, TaskList>.Find(taskInfoList[i].task_id);
            if (data.condition == 16)
            {
                if (!isAdd)
                {
                    if (_curTime < data.param1 && getTaskProgress(data.id).is_award != 2)
                    {
                        isAdd = true;
                        // This writes into the reply's own TaskInfo object, so _msg.taskInfoList
                        // sees the changed is_award too.
                        taskInfoList[i].is_award = 0;
                        _taskInfoList.Add(taskInfoList[i]);
                    }
                    else if (_curTime >= data.param1 && _curTime < data.param2 && getTaskProgress(data.id).is_award != 2)
                    {
                        isAdd = true;
                        taskInfoList[i].is_award = 1;
                        _taskInfoList.Add(taskInfoList[i]);
                    }
                }
            }
            else if (data.condition == 25)
            {
                if (NetData.mPlayerData.mVipLevel == data.unlockParam && getTaskProgress(data.id).is_award != 2)
                {
                    _taskInfoList.Add(taskInfoList[i]);
                }
            }
            else
            {
                _taskInfoList.Add(taskInfoList[i]);
            }
        }
        return _taskInfoList;
    }

    public List<TaskModel> getTaskInfo(int type)
    {
        _taskTableList.Clear();
        // Sorts the type's list in place by is_award, highest first (2, then 1, then 0). The new
        // order stays in dic_TypeTaskDic. List.Sort is not stable, so tasks with equal values may
        // change places.
        dic_TypeTaskDic[type].Sort((TaskInfo x, TaskInfo y) =>
        {
            return -x.is_award.CompareTo(y.is_award);
        });
        foreach (TaskInfo task in dic_TypeTaskDic[type])
        {
            _taskTableList.Add(CTable<int, TaskModel, TaskList>.Find(task.task_id));
        }
        //联盟并且是任务是日常
        //3019   3082  3002   3000
        if (type == 0 && NetData.mPlayerData.mGuildID != -1)
        {
            List<TaskModel> list = _taskTableList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == 3000)
                {
                    TaskModel model = list[i];
                    list[i] = list[0];
                    list[0] = model;
                    break;
                }
                if (list[i].id == 3002)
                {
                    TaskModel model = list[i];
                    list[i] = list[0];
                    list[0] = model;
                    break;
                }
                if (list[i].id == 3019)
                {
                    TaskModel model = list[i];
                    list[i] = list[0];
                    list[0] = model;
                    break;
                }
                if (list[i].id == 3082)
                {
                    TaskModel model = list[i];
                    list[i] = list[0];
                    list[0] = model;
                    break;
                }
            }
        }
        // The same list object is cleared and refilled on every call, so a caller holding an
        // earlier result will see it change.
        return _taskTableList;
    }

    public int getTaskCount(int taskType)
    {
        int num = 0;
        // Unlike the other per-type methods, this checks the key first and returns 0 for an
        // unknown type.
        if (dic_TypeTaskDic.ContainsKey(taskType))
        {
            num = dic_TypeTaskDic[taskType].Count;
        }
        return num;
    }

    /// <summary>
    /// 传递参数 task_type
    /// </summary>
    /// <returns></returns>
    public bool hasNoReadTask(int type)
    {
        // Indexes the dictionary directly, so an unknown type throws.
        List<TaskInfo> taskInfoList = dic_TypeTaskDic[type];
        for (int i = 0; i < taskInfoList.Count; i++)
        {
            if (taskInfoList[i].is_read == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 传递参数 task_type
    /// </summary>
    /// <returns></returns>
    public bool hasNoGetAwardTask(int type)
    {
        List<TaskInfo> taskInfoList = dic_TypeTaskDic[type];
        for (int i = 0; i < taskInfoList.Count; i++)
        {
            if (taskInfoList[i].is_award == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 任务
    /// </summary>
    public TaskInfo getTaskProgress(int taskId)
    {
        // Searches the unfiltered server list plus any tasks added by award replies. Returns null
        // when the id is absent.
        foreach (TaskInfo task in _msg.taskInfoList)
        {
            if (task.task_id == taskId)
            {
                return task;
            }
        }
        return null;
    }

    public int getTaskProgress(TaskModel data)
    {
        int num = 0;
        // Chooses the target value for the task: condition 1 uses param3, and every other
        // condition uses param1.
        switch (data.condition)
        {
            case 1:
                num = data.param3;
                break;
            default:
                num = data.param1;
                break;
        }
        return num;
    }

    public void SetCurTaskInfo(int taskId)
    {
        curTask_Id = taskId;
        curTask_Type = CTable<int, TaskModel, TaskList>.Find(taskId).tasktype;
        // If the id is not in the list, curTask_CanGet keeps its previous value.
        for (int i = 0; i < NetData.mTaskInfoList.Count; i++)
        {
            if (NetData.mTaskInfoList[i].task_id == taskId)
            {
                curTask_CanGet = NetData.mTaskInfoList[i].is_award;
                break;
            }
        }
    }

    public void SendC2SGetAward()
    {
        if (CTable<int, TaskModel, TaskList>.Find(curTask_Id).condition == 16)
        {
            // For condition 16 tasks, a confirm alert appears when energy plus 60 would go over
            // TiliMaxLimit, and only Yes sends the request. With a limit of 150, energy 100 gives
            // 160, so the alert shows; energy 90 gives exactly 150, which is not greater, so it
            // sends directly.
            if (NetData.mPlayerData.mEnergy + 60 > Singleton<OtherCore>.Instance.GetInt(OtherRatioType.TiliMaxLimit))
            {
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("co_074"), delegate(AlertBtnType alertBtnType)
                {
                    if (alertBtnType != AlertBtnType.Yes) return;
                    GetTiliHandler();
                }, string.Empty);
            }
            else
            {
                GetTiliHandler();
            }
        }
        else
        {
            GetTiliHandler();
        }
    }

    private void GetTiliHandler()
    {
        // Nothing is sent until a task with a positive id has been selected.
        if (curTask_Id > 0)
        {
            C2SGetAward c2s = new C2SGetAward();
            c2s.task_type = curTask_Type;
            c2s.task_id = curTask_Id;
            Messenger<C2SGetAward>.Invoke(ClientNetEvent.C2SGetAward.ToString(), c2s);
        }
    }

    public void ReceiveS2CGetAward(object obj)
    {
        // Cast with as, so an object of another type gives null here.
        S2CGetAward msg = obj as S2CGetAward;
        TaskInfo temptask = NetData.mTaskInfoList.Find((TaskInfo A) =>
        {
            if (A.task_id == msg.task_id)
            {
                return true;
            }
            return false;
        });
        // The claimed task is removed from the flat list and from the bucket for msg.task_type.
        // The follow-up tasks are added to NetData.mTaskInfoList, _msg and that same bucket,
        // whatever their own table type. They are not run through guolueList.
        NetData.mTaskInfoList.Remove(temptask);
        dic_TypeTaskDic[msg.task_type].Remove(temptask);
        for (int i = 0; i < msg.taskInfoList.Count; i++)
        {
            NetData.mTaskInfoList.Add(msg.taskInfoList[i]);
            _msg.taskInfoList.Add(msg.taskInfoList[i]);
            dic_TypeTaskDic[msg.task_type].Add(msg.taskInfoList[i]);
        }
        Messenger<S2CGetAward>.Invoke(TaskChannel.Get(TaskMsg.GetTaskAward), msg);
    }

    public void ReceiveS2CReadNewTaskMsg(S2CReadNewTaskMsg msg)
    {
        for (int i = 0; i < NetData.mTaskInfoList.Count; i++)
        {
            if (NetData.mTaskInfoList[i].task_id == msg.task_id)
            {
                // The chained assignment marks the task read and also sets curTask_hasRead to 1,
                // but only when the id is found.
                curTask_hasRead = NetData.mTaskInfoList[i].is_read = 1;
                break;
            }
        }

        // The bucket is taken from the reply's task_type and indexed directly, so a type that is
        // not cached throws.
        for (int i = 0; i < dic_TypeTaskDic[msg.task_type].Count; i++)
        {
            if (dic_TypeTaskDic[msg.task_type][i].task_id == msg.task_id)
            {
                dic_TypeTaskDic[msg.task_type][i].is_read = 1;
                break;
            }
        }
        Messenger.Invoke(TaskChannel.Get(TaskMsg.ReadNewTaskMsg));
    }
}
