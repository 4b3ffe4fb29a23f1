/*
 * Takes the player to the game module where a task is done. Go reads the task row and then the
 * module-map row keyed by the task's condition; a row with id 0 counts as not found. GotoModule
 * collects the task parameters that the map row flags and turns the module name into a PartType.
 * For condition 1 it first checks that the stage is reachable. It then closes the UI and calls
 * GameStatus.TaskGo with zero to three parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TaskModuleMapCore : Singleton<TaskModuleMapCore>
{
    public TaskModuleMapCore() { }

    /// <summary>
    /// 前往
    /// </summary>
    /// <param name="taskId"></param>
    public void Go(int taskId)
    {
        TaskModel taskModel = CTable<int, TaskModel, TaskList>.Find(taskId);
        if (taskModel.id == 0) { return; }
        TaskModuleMapModel taskModuleMap = CTable<int, TaskModuleMapModel, TaskModuleMapList>.Find(taskModel.condition);
        if (taskModuleMap.id == 0) { return; }
        GotoModule(taskModuleMap, taskModel);
    }

    private void GotoModule(TaskModuleMapModel taskModuleMapModel, TaskModel taskModel)
    {
        if (taskModuleMapModel.id == 0 || taskModuleMapModel.module == null || taskModuleMapModel.module == string.Empty)
        {
            return;
        }
        // Parameters are gathered in the fixed order param1, param2, param3, and only where the
        // map row's flag equals 1. Flags 1, 0, 1 give [param1, param3], so TaskGo gets two values.
        List<int> listParam = new List<int>();
        if (taskModuleMapModel.param1 == 1)
        {
            listParam.Add(taskModel.param1);
        }
        if (taskModuleMapModel.param2 == 1)
        {
            listParam.Add(taskModel.param2);
        }
        if (taskModuleMapModel.param3 == 1)
        {
            listParam.Add(taskModel.param3);
        }
        // Enum.Parse throws ArgumentException if the module string is not a PartType name.
        PartType partType = (PartType)Enum.Parse(typeof(PartType), taskModuleMapModel.module);
        // Condition 1 reads listParam[0] as the stage type and listParam[1] as the stage id, so
        // its map row has to flag at least two parameters. A locked stage shows floating tip 1608
        // and leaves the UI open.
        if (taskModel.condition == 1 && !GetStageOpen(listParam[0], listParam[1])) //判断没通过的关卡不让索敌
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1608"));
            return;
        }
        // The UI is closed only after every check has passed.
        UIManager.mInstance.Close();
        if (listParam.Count == 0)
        {
            Singleton<GameStatus>.Instance.TaskGo(partType, taskModel.Jump_label);
        }
        else if (listParam.Count == 1)
        {
            Singleton<GameStatus>.Instance.TaskGo(partType, taskModel.Jump_label, listParam[0]);
        }
        else if (listParam.Count == 2)
        {
            Singleton<GameStatus>.Instance.TaskGo(partType, taskModel.Jump_label, listParam[0], listParam[1]);
        }
        else if (listParam.Count == 3)
        {
            Singleton<GameStatus>.Instance.TaskGo(partType, taskModel.Jump_label, listParam[0], listParam[1], listParam[2]);
        }
    }


    private bool GetStageOpen(int stageType, int stageId)
    {
        Debug.Log("stageType:" + stageType + ",stageId:" + stageId);
        // Three cases: a nonzero type with stage id 0 checks a stage of the normal map at 0,0; a
        // nonzero stage id checks that stage's own state; and both ids zero returns true. A stage
        // counts as reachable when its state is Current or Open.
        if (stageType != 0 && stageId == 0)//普通副本不判断舰桥通了没，如果是寻宝副本则要判断下普通副本通关第一关没
        {
            MapPlusInfo mapPlusInfo = Singleton<WorldCore>.Instance.GetMapPlusInfo(0, 0);
            MapInfo mapInfo = mapPlusInfo.stageDic[StageType.Normal];

            int curStageIdx = 0;

            if (stageType != 1) //寻宝通关则需判断最后一关，不是找第一关是否通关
            {
                // Stage type 1 checks the first normal stage, and any other nonzero type checks
                // the last one; with 10 stages that is index 9.
                curStageIdx = mapInfo.stageList.Count - 1;
            }
            StageInfo stageInfo = mapInfo.stageList[curStageIdx];

            if (stageInfo.state == ButtonStateType.Current || stageInfo.state == ButtonStateType.Open)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (stageId != 0)
        {
            StageInfo stageInfo = Singleton<WorldCore>.Instance.GetStageInfoById(stageId);
            if (stageInfo.state == ButtonStateType.Current || stageInfo.state == ButtonStateType.Open)
            {
                return true;
            }
            else //这关未通关
            {
                return false;
            }
        }
        return true;
    }
}
