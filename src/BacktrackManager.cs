/*
 * Keeps a back-navigation stack of module states, oldest first, and replays entries through
 * GameStatus.Go. AddStack pushes a state unless its type is jump-only; it replaces a top entry of
 * the same type and caps the list length. Back pops entries and navigates to the last one popped.
 * The Clear and Find helpers trim or query the list by type. Each ModuleStatus carries its type,
 * its constructor args and an optional callback that runs after navigation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 后退堆栈管理器
/// </summary>
public class BacktrackManager : Singleton<BacktrackManager>
{
    /// <summary>
    /// Index 0 is the oldest entry and the last index is the current module.
    /// </summary>
    private List<ModuleStatus> _ModuleStatusList = new List<ModuleStatus>();//正序堆栈列表
    /// <summary>
    /// 场景状态（需要被特殊处理不正常的单位）
    /// </summary>
     List<PartType> _SceneStatusList = new List<PartType>() { 
        PartType.TimeTurntable, 
        PartType.SecretMap, 
        PartType.TowerMap }; 

     /// <summary>
     /// 无法堆栈的状态单位，这些单位只能被跳转，不能被返回
     /// </summary>
     List<PartType> _stopToStackList = new List<PartType>() { 
        PartType.TiLi, 
        PartType.Logo, 
        PartType.Recharge,
        PartType.Login,
        PartType.Lobby
     };

    /// <summary>
    /// 添加堆栈
    /// </summary>
    /// <param name="partType">堆栈单位</param>
    /// <param name="args">参数</param>
    public void AddStack(PartType partType, params object[] args) {

        // Jump-only types are never recorded, so Back can never return to them.
        if (_stopToStackList.Contains(partType))
        {
            return;
        }

        if (_ModuleStatusList.Count > 0) {
            ModuleStatus last = _ModuleStatusList[_ModuleStatusList.Count - 1];
            // Re-adding the current type replaces the top entry instead of stacking a duplicate,
            // so the new args win.
            if (last != null && last.PartType.CompareTo(partType) == 0)
            {
                _ModuleStatusList.RemoveAt(_ModuleStatusList.Count - 1);
            }
            // This trim runs before the add, so the list holds at most 11 entries.
            if (_ModuleStatusList.Count > 10)
            {
                _ModuleStatusList.RemoveAt(0);
            }
        }

        ModuleStatus newStatus = new ModuleStatus(partType, args);
        _ModuleStatusList.Add(newStatus);

        DebugTraceList();
    }

    /// <summary>
    /// 展开当前区块
    /// </summary>
    public void ShowCurrent() {
        // Reads the top entry without removing it. The list must be non-empty or the index throws.
        ModuleStatus currentStatus = _ModuleStatusList[_ModuleStatusList.Count - 1];
        Singleton<GameStatus>.Instance.Go(currentStatus.PartType, currentStatus.Args);
        if (currentStatus.OnCallbackHanlder != null) { currentStatus.OnCallbackHanlder(); }
    }


    /// <summary>
    /// 后退操作
    /// </summary>
    /// <param name="step">跳转步数</param>
    /// <param name="overlooks">忽略堆栈退后跳转（该部分将忽略堆栈跳转，只跳转祖先堆栈）</param>
    public void Back(int step = 1, params PartType[] overlooks) {
        if (_ModuleStatusList.Count == 0)
        {
            return;
        }

        DebugTraceList();
        // Stays NULL when only one entry exists, so that branch navigates to PartType.NULL unless
        // the entry is a scene's state, which goes back to the town.
        ModuleStatus targetStatus = new ModuleStatus(PartType.NULL);
        //如果是最后一个
        if (_ModuleStatusList.Count <= 1)
        {
            PartType lastPartType = _ModuleStatusList[0].PartType;
            _ModuleStatusList.Clear();
            UIManager.mInstance.Close();
            //判断特殊情况 -_-               
            if (_SceneStatusList.Contains(lastPartType)) { 
                Singleton<GameStatus>.Instance.Go(PartType.Lobby); 
                return;
            }
        }
        else {
            
            // One extra pop covers the current entry itself. Example: [Lobby, Bag, Hero] with step
            // 1 pops Hero and Bag, leaving [Lobby] and targeting Bag. Overlooked types are popped
            // without using up a step: Back(1, Bag) pops Hero, Bag and Lobby, and targets Lobby.
            // If step exceeds the number of entries, the list empties and the oldest entry becomes
            // the target.
            step++;
            //倒序查找并移除
            for (int i = (_ModuleStatusList.Count - 1); i >= 0; i--)
            {
                if (step <= 0)
                {
                    break;
                }

                targetStatus = _ModuleStatusList[i];
                _ModuleStatusList.RemoveAt(i);

                bool isOverlooks = false;
                for (int j = 0; j < overlooks.Length; j++)
                {
                    if (overlooks[j] == targetStatus.PartType)
                    {
                        isOverlooks = true;
                    }
                }

                if (!isOverlooks)
                {
                    step--;
                }
            }

            // When returning to the lobby while its main panel is still open, only the callback
            // runs and Go is skipped.
            if (targetStatus.PartType.CompareTo(PartType.Lobby) == 0 && UIManager.mInstance.Exist(HudType.MainPanel)) {
                if (targetStatus.OnCallbackHanlder != null) { targetStatus.OnCallbackHanlder(); }
                return;
            }
        }

        Singleton<GameStatus>.Instance.Go(targetStatus.PartType, targetStatus.Args);
        if (targetStatus.OnCallbackHanlder != null) { targetStatus.OnCallbackHanlder(); }
    }


    /// <summary>
    /// 查看当前堆栈
    /// </summary>
    void DebugTraceList() {
        string s = string.Empty;
        for (int i = 0; i < _ModuleStatusList.Count; i++)
        {
            s +=  _ModuleStatusList[i].PartType.ToString() + "  ";
        }

        string log = "BackStatusList====Start===================================================================\n";
        log += s;
        log += "\nBackStatusList====End===================================================================";
        Debug.Log(log);
    }


    /// <summary>
    /// 跟新指定状态
    /// </summary>
    /// <param name="partType">指定状态</param>
    /// <param name="args">更新构造参数</param>
    /// <returns></returns>
    public ModuleStatus UpdateStatus(PartType partType, params object[] args)
    {
        // Updates the topmost matching entry only, so lower duplicates keep their old args.
        // Returns null when the type is absent.
        for (int i = (_ModuleStatusList.Count - 1); i >= 0; i--)
        {
            ModuleStatus ms = _ModuleStatusList[i];
            if (ms.PartType.CompareTo(partType) == 0)
            {
                ms.Args = args;
                return ms;
            }
        }
        return null;
    }

    /// <summary>
    /// 清理堆栈
    /// </summary>
    /// <param name="partType">清理此单位以上</param>
    public void ClearStack(PartType partType = PartType.NULL)
    {
        if (partType == PartType.NULL) {
            _ModuleStatusList.Clear();
            return;
        }

        // FindIndex returns the oldest occurrence, so everything from it upward is removed, that
        // entry included. Example: [Lobby, Bag, Hero, Bag] with Bag removes indices 3, 2 and 1,
        // leaving [Lobby].
        int index = FindIndex(partType);
        if (index == -1)
        {
            return;
        }

        for (int j = (_ModuleStatusList.Count - 1); j >= 0; j--)
        {
            if (j < index)
            {
                break;
            }
            _ModuleStatusList.RemoveAt(j);
        }
    }


    /// <summary>
    /// 清除堆栈顶层到指定堆栈单位之间的单位
    /// </summary>
    /// <param name="partType">从上到下递增查找指定堆栈单位</param>
    /// <param name="count">该计数大于0：“该单位”之前有相同“该”单位继续往前查找，小于0：“该单位”之上查找停止，都将使堆栈停止清理</param>
    public void ClearUpToPartType(PartType partType, int count = 0)
    {
        // Without this check, the loop below would find no match and empty the whole list.
        if (GetModuleStatus(partType) == null)
        {
            return;
        }

        // Removes entries from the top. Each match uses up one count, and the match that drives
        // count below zero is kept. Example: [Lobby, Bag, Hero, Bag, Shop] with Bag and count 0
        // leaves [Lobby, Bag, Hero, Bag]; with count 1 it leaves [Lobby, Bag].
        for (int i = (_ModuleStatusList.Count - 1); i >= 0; i--)
        {
            if (_ModuleStatusList[i].PartType.CompareTo(partType) == 0)
            {
                count--;
                if (count < 0)
                {
                    break;
                }
            }
            _ModuleStatusList.RemoveAt(i);
        }
    }

    /// <summary>
    /// 获取状态单位
    /// </summary>
    /// <param name="partType">状态单位类型</param>
    /// <returns>状态单位</returns>
    public ModuleStatus GetModuleStatus(PartType partType)
    {
        // Searches from the top, so the newest entry of the type is returned.
        for (int i = (_ModuleStatusList.Count - 1); i >= 0; i--)
        {
            if(_ModuleStatusList[i].PartType.CompareTo(partType) == 0){
                return _ModuleStatusList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 右逆序查找指定单位到最后单位的距离
    /// </summary>
    /// <param name="partType">被查找的状态单位类型</param>
    /// <returns></returns>
    public int FindStepToLast(PartType partType)
    {
        int index = 0;
        // The distance is 1-based: the top entry gives 1 and the one below it gives 2. Returns -1
        // when the type is absent.
        for (int i = (_ModuleStatusList.Count - 1); i >= 0; i--)
        {
            index++;
            if (_ModuleStatusList[i].PartType.CompareTo(partType) == 0)
            {
                return index;
            }
        }

        return -1;
    }


    /// <summary>
    /// 指定单位的数量
    /// </summary>
    /// <param name="partType">数量指定单位类型</param>
    /// <returns></returns>
    public int GetStatusCount(PartType partType)
    {
        int count = 0;
        foreach (ModuleStatus item in _ModuleStatusList)
        {
            if (item.PartType.CompareTo(partType) == 0)
            {
                count++;
            }
        }
        return count;
    }
    
    /// <summary>
    /// 正序查找指定索引
    /// </summary>
    /// <param name="partType">指定单位类型</param>
    /// <returns>查找的索引</returns>
    public int FindIndex(PartType partType)
    {
        // Returns the index of the oldest occurrence, counted from the bottom.
        foreach (ModuleStatus item in _ModuleStatusList)
        {
            if (item.PartType.CompareTo(partType) == 0)
            {
                return _ModuleStatusList.IndexOf(item);
            }
        }
        return -1;
    }
}

/// <summary>
/// Entry of the back stack. Back and ShowCurrent pass Args to GameStatus.Go and then invoke
/// OnCallbackHanlder if it is set. UpdateStatus returns the live entry, so callers can change it in
/// place.
/// </summary>
public class ModuleStatus {
    public PartType PartType;
    public object[] Args;
    public Callback OnCallbackHanlder;

    public ModuleStatus(PartType partType, params object[] args) {
        this.PartType = partType;
        this.Args = args;
    }
}
