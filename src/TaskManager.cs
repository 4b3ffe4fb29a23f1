/*
 * Builds one expandable category header per task type under a UITable and decides which category
 * opens first. Init is called once per type, and each new header is given OnClickHander as its
 * click callback. WhichOneOpen then picks a type and calls OnClickHander. That expands the chosen
 * header, collapses any other header that is down, and selects the first task or broadcasts an
 * empty task. OnDestroy destroys every header and empties all three lists, so the next round of
 * Init calls starts from nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务管理器
/// </summary>
public class TaskManager : Singleton<TaskManager>
{
    private UITable _parent;
    /// <summary>
    /// 任务类型列表
    /// </summary>
    List<TaskTypeClass> taskTypeClassList = new List<TaskTypeClass>();
    /// <summary>
    /// 记录 有未领取的任务
    /// </summary>
    List<TaskTypeClass> hasNoGetAwardTaskList = new List<TaskTypeClass>();
    /// <summary>
    /// 记录 有新任务
    /// </summary>
    List<TaskTypeClass> hasNoReadTaskList = new List<TaskTypeClass>();
    public TaskManager()
    {
    }

    /// <summary>
    /// 初始化创建任务分类
    /// </summary>
    /// <param name="type"></param>
    public void Init(int type, UITable parent)
    {
        // The header is reparented into the table, then its local scale and position are reset so
        // the table can lay it out. setData already builds its rows here, before the click
        // callback is assigned.
        TaskTypeClass classItem = Singleton<HudLoader>.Instance.Load<TaskTypeClass>("TaskPanel/Type_Class");
        classItem.transform.parent = parent.transform;
        classItem.transform.localScale = Vector3.one;
        classItem.transform.localPosition = Vector3.zero;
        classItem.setData(type);
        classItem.OnClickCallBack = OnClickHander;
        taskTypeClassList.Add(classItem);
    }

    /// <summary>
    /// 分类按钮点击
    /// </summary>
    public void OnClickHander(int type)
    {
        for (int i = 0; i < taskTypeClassList.Count; i++)
        {
            TaskTypeClass itemData = taskTypeClassList[i];
            // SetTaskContentState toggles, so clicking a header that is already open collapses it.
            // Its first task is still selected in either case.
            if (itemData._type == type)
            {
                //展开下拉
                itemData.SetTaskContentState();
                if (itemData.gridList.Count > 0)
                {
                    //默认选择第一条
                    itemData.gridList[0].OnSelectHandler(null);
                }
                else
                {
                    ClickNullTask();
                }
            }
            else
            {
                //箭头向上去修改下拉状态
                if (itemData.currentState == TaskContentState.down)
                {
                    itemData.SetTaskContentState();
                }
            }
        }
    }
    /// <summary>
    /// 通过类型获取对应分类列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public TaskTypeClass GetClassFromType(int type)
    {
        for (int i = 0; i < taskTypeClassList.Count; i++)
        {
            if (taskTypeClassList[i]._type == type)
            {
                return taskTypeClassList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 默认打开的类型
    /// </summary>
    public void WhichOneOpen()
    {
        for (int i = 0; i < taskTypeClassList.Count; i++)
        {
            int type = taskTypeClassList[i]._type;
            // Headers are collected in taskTypeClassList order, so index 0 of each list is the
            // earliest qualifying header.
            if (Singleton<TaskCore>.Instance.hasNoGetAwardTask(type))
            {
                hasNoGetAwardTaskList.Add(taskTypeClassList[i]);
            }
            if (Singleton<TaskCore>.Instance.hasNoReadTask(type))
            {
                hasNoReadTaskList.Add(taskTypeClassList[i]);
            }
        }
        // Priority is a type with an unclaimed award, then one with unread tasks, then type 1 if
        // it has any tasks, else type 0. For example, with types 0, 1 and 7, where 7 has an unread
        // task and nothing is unclaimed, type 7 opens.
        if (hasNoGetAwardTaskList.Count > 0)
        {
            //默认打开有未领取
            OnClickHander(hasNoGetAwardTaskList[0]._type);
        }
        else
        {
            if (hasNoReadTaskList.Count > 0)
            {
                //默认打开有未读
                OnClickHander(hasNoReadTaskList[0]._type);
            }
            else
            {
                int hasNewTaskType = 1;//新手宠物
                if (Singleton<TaskCore>.Instance.getTaskCount(hasNewTaskType) > 0)
                {
                    //默认打开新手宠物
                    OnClickHander(hasNewTaskType);
                }
                else
                {
                    //默认打开成就任务
                    OnClickHander(0);
                }
            }
        }
    }
    public void OnDestroy()
    {
        for (int i = 0; i < taskTypeClassList.Count; i++)
        {
            GameObject.Destroy(taskTypeClassList[i].gameObject);
        }
        taskTypeClassList.Clear();
        hasNoReadTaskList.Clear();
        hasNoGetAwardTaskList.Clear();
    }
    public void ClickNullTask()
    {
        // A blank TaskModel is sent so that listeners such as TaskPanel.ShowTaskInfo take their
        // empty path. Setting curTask_Id to -1 marks that no task is current.
        Messenger<TaskModel>.Invoke(TaskChannel.Get(TaskMsg.TaskGridClick), new TaskModel());
        Singleton<TaskCore>.Instance.curTask_Id = -1;
    }

    /// <summary>
    /// Only types 0, 1 and 7 have titles. Any other type gets an empty string, which leaves its
    /// header label blank.
    /// </summary>
    public string TitleName(int type)
    {
        switch (type)
        {
            case 0:
                return Locallanguage.Get("ta_01");
            case 1:
                return Locallanguage.Get("ta_02");
            case 7:
                return Locallanguage.Get("ta_03");

        }
        return string.Empty;
    }
}
