/*
 * Keeps the TabMenus registered under one PartType sorted by Index and plays a list of 1-based
 * jump targets across them, one menu per step. Each Add or new jump list runs at most one step, so
 * later targets apply as further menus register.
 */
using System.Collections.Generic;

class TabMenuGather {
    private int _curStep;
    private List<TabMenu> _tabMenuList = new List<TabMenu>();
    private List<int> _jumpIndexList = new List<int>();
    public void AddJumpIndexList(List<int> indexList) {
        _jumpIndexList = indexList;
        _curStep = 0;
        CheckAutoJump();
    }

    public bool Exist(TabMenu tabMenu) {
        return _tabMenuList.Contains(tabMenu);
    }

    public void Add(TabMenu tabMenu) {
        _tabMenuList.Add(tabMenu);
        ListSort();
        CheckAutoJump();
    }

    public void Remove(TabMenu tabMenu) {
        if (_tabMenuList.Contains(tabMenu)) {
            _tabMenuList.Remove(tabMenu);
        }
    }

    /// <summary>
    /// Bubble sort, ascending by TabMenu.Index; equal indexes keep their insertion order.
    /// </summary>
    private void ListSort() {
        for (int j = 0; j < _tabMenuList.Count; j++) {
            for (int i = 0; i < _tabMenuList.Count - 1 - j; i++) {
                TabMenu t1 = _tabMenuList[i];
                TabMenu t2 = _tabMenuList[i + 1];
                if (t1.Index > t2.Index) {
                    TabMenu temp = t1;
                    _tabMenuList[i] = t2;
                    _tabMenuList[i + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Step n selects local tab jump[n]-1 in the nth sorted menu. Example: jump list [2, 3] with
    /// menus of Index 0 and 1 present; this call selects tab 1 in the first menu, and the next call
    /// selects tab 2 in the second. If there are no more menus than the step number, the step waits
    /// for another Add.
    /// </summary>
    private void CheckAutoJump() {
        if (_jumpIndexList.Count == 0 || _tabMenuList.Count == 0 || _curStep >= _jumpIndexList.Count) {
            return;
        }


        if (_curStep < _tabMenuList.Count) {
            _tabMenuList[_curStep].SelectByIndex(_jumpIndexList[_curStep] - 1);
            _curStep++;
        }
    }
}
