/*
 * Singleton registry that maps each PartType to a TabMenuGather. TabMenu.InitUI and OnDisable feed
 * it, and ActiveAutoJump adds pending tab jumps. Gathers are created on demand, so a jump list can
 * be set before any menu of that part registers.
 */
using System.Collections.Generic;

public class TabMenuManager : Singleton<TabMenuManager> {
    private Dictionary<PartType, TabMenuGather> _tabMenuDic = new Dictionary<PartType, TabMenuGather>();

    /// <summary>
    /// Registering the same TabMenu again is ignored, so it is not sorted or given a jump step
    /// twice.
    /// </summary>
    public void Register(PartType partType, int index, TabMenu tabMenu) {
        if (!_tabMenuDic.ContainsKey(partType)) {
            _tabMenuDic[partType] = new TabMenuGather();
        }
        TabMenuGather gather = _tabMenuDic[partType];
        if (!gather.Exist(tabMenu)) {
            gather.Add(tabMenu);
        }
    }

    public void Unregister(PartType partType, TabMenu tabMenu) {
        if (!_tabMenuDic.ContainsKey(partType)) {
            return;
        }
        TabMenuGather gather = _tabMenuDic[partType];
        gather.Remove(tabMenu);
    }


    public void ActiveAutoJump(PartType partType, List<int> indexList) {
        if (!_tabMenuDic.ContainsKey(partType)) {
            _tabMenuDic[partType] = new TabMenuGather();
        }
        TabMenuGather gather = _tabMenuDic[partType];
        gather.AddJumpIndexList(indexList);
    }

    /// <summary>
    /// Keys are copied first because removing entries while enumerating a Dictionary throws
    /// InvalidOperationException.
    /// </summary>
    public void ClearAll() {
        List<PartType> list = new List<PartType>(); ;
        foreach (KeyValuePair<PartType, TabMenuGather> kvp in _tabMenuDic) {
            list.Add(kvp.Key);
        }

        for (int i = 0; i < list.Count; i++) {
            Clear(list[i]);
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException when partType has no gather. Removal drops the gather together
    /// with any pending jump list.
    /// </summary>
    public void Clear(PartType partType) {
        TabMenuGather gather = _tabMenuDic[partType];
        _tabMenuDic.Remove(partType);
    }
}
