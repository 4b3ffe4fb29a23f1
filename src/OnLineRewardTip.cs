/*
 * Floating tip that lists one online award's wait time and rewards. Instance lazily loads the tip
 * prefab from Resources on first access and attaches it under the UIManager object. showTip sizes
 * and toggles the tip. setData rebuilds a row of small item icons, each with a cloned count label,
 * then widens the background to fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnLineRewardTip : BasePanelScript {

    public UISprite Bg;

    public UILabel timeLable;
    private UILabel _itemLable;
    
    private static OnLineRewardTip _Instance;

    private List<ItemBox> _itemList = new List<ItemBox>();

    private List<UILabel> _itemNumList = new List<UILabel>();

    public static OnLineRewardTip Instance {
        get {
            // Later calls return the same component. Once the object is destroyed, Unity's null
            // check makes this load a fresh one.
            if (_Instance == null)
            {
                GameObject prefab = Resources.Load("UI/RewardPanel/OnlineRewardTip") as GameObject;
                GameObject obj = NGUITools.AddChild(UIManager.mInstance.gameObject, prefab);
                _Instance = obj.GetComponent<OnLineRewardTip >();;
            }
            return _Instance;
        }
    }

    public void showTip(bool state,int width,int height) {
        Bg.width = width ;
        Bg.height = height;
        this.SetShow(state);
    }

    public void setData(int id) {
        // Table time is in seconds and is shown as whole minutes; for example, 600 gives 10
        // followed by the tips_032 text.
        timeLable.text = (CTable<int, OnlineAwardModel, OnlineAwardList>.Find(id).time / 60) + Locallanguage.Get("tips_032");
        string reward = CTable<int, OnlineAwardModel, OnlineAwardList>.Find(id).reward;
        List<string> items = CFTools.GetList(reward);
        clear();
        Vector3 maxPos = new Vector3();
        for (int i = 0; i < items.Count;i++ ) {
            List<int> item = CFTools.AddIntList(items[i], '|');
            ItemBox tempItem = Singleton<HudManager>.Instance.CreateItemBox(this.transform, new Vector3());
            // The count is passed as 0; the amount is shown by the cloned label instead.
            tempItem.ChangeData(item[0],0, GridItemNumType.Custom);
            // Icons step 126 to the right from x 32, giving 32, 158, 284 and so on. Each count
            // label sits 25 to the right of its icon.
            tempItem.gameObject.transform.localPosition = new Vector3(32 + i * 126, -82, 0); 
            tempItem.gameObject.transform.localScale = new Vector3(0.43f,0.43f,0.43f);
            // timeLable is cloned as a template, so the count text shares its font and style.
            GameObject obj = Instantiate(timeLable.gameObject) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = tempItem.gameObject.transform.localPosition + new Vector3(25, 0, 0); 
            _itemLable = obj.GetComponent<UILabel>();
            _itemLable.text = "x" + item[1];
            // Overwritten on every pass, so only the last, rightmost label counts: its centre plus
            // half its width plus a margin of 20.
            maxPos.x = _itemLable.transform.localPosition.x + _itemLable.width / 2 + 20;
            _itemList.Add(tempItem);
            _itemNumList.Add(_itemLable);
        }
        Bg.width = (int)maxPos.x;
        // The width never drops below 228, even for a single short label or an empty reward.
        if ((int)maxPos.x < 228) {
            Bg.width = 228;
        }
        
        
    }

    public void clear() {
        // Items and labels are destroyed pairwise by index, which needs the two lists to be the
        // same length, as setData keeps them.
        for (int i = 0; i < _itemList.Count; i++) {
            NGUITools.Destroy(_itemList[i].gameObject);
            NGUITools.Destroy(_itemNumList[i].gameObject);
        }
        _itemList.Clear();
        _itemNumList.Clear();
    }
}
