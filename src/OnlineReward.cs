/*
 * Popup listing the rewards of one claimed online award. setData clears the previous rows, then
 * for each reward entry creates an item box and a cloned name label stacked down the panel. The OK
 * button only hides the popup, so the rows persist until the next setData.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineReward : MonoBehaviour {
    public GameObject OkBtn;
    public UILabel itemLable;
    private UILabel _itemLable;
    private List<ItemBox> _itemList = new List<ItemBox>();
    private List<UILabel> _itemNumList = new List<UILabel>();

	void Awake () {
        UIEventListener.Get(OkBtn).onClick = CloseHandler;
	}

    public void setData(int id) {
        string reward = CTable<int, OnlineAwardModel, OnlineAwardList>.Find(id).reward;
        List<string> item = CFTools.GetList(reward);
        Clear();
        Vector3 maxPos = new Vector3();
        // Each entry from the reward string is split on '|' into an item id and a count. The id is
        // also used to look up the localized item name.
        for (int i = 0; i < item.Count;i++ ) {
            List<int> tempItem = CFTools.AddIntList(item[i], '|');
            ItemBox tempGrid = Singleton<HudManager>.Instance.CreateItemBox(this.transform, new Vector3());
            // itemLable serves as a template: each clone is activated below, and the template
            // itself is left as it is.
            GameObject obj = Instantiate(itemLable.gameObject) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            // Rows step 110 downward: labels sit at y 134, 24 and -86 for rows 0 to 2. The boxes
            // sit two units higher at 136, 26 and -84, at x -158.
            obj.transform.localPosition = new Vector3(20, 134 - 110 * i, 0);   
            _itemLable = obj.GetComponent<UILabel>();
            _itemLable.text = Locallanguage.Get(Singleton<ItemsCore>.Instance.GetData(tempItem[0]).items.name);
            _itemLable.gameObject.SetActive(true);
            tempGrid.ChangeData(tempItem[0],tempItem[1], GridItemNumType.Custom);
            tempGrid.gameObject.transform.localPosition = new Vector3(-158, 136 - 110 * i, 0);
            tempGrid.gameObject.transform.localScale = Vector3.one;
            maxPos.x = _itemLable.transform.localPosition.x + _itemLable.width / 2 + 20;
            _itemList.Add(tempGrid);
            _itemNumList.Add(_itemLable);
        }
    }

    private void Clear() {
        // Boxes and labels are added in pairs, so both lists are destroyed together by index.
        for (int i = 0; i < _itemList.Count; i++) {
            NGUITools.Destroy(_itemList[i].gameObject);
            NGUITools.Destroy(_itemNumList[i].gameObject);

        }
        _itemList.Clear();
        _itemNumList.Clear();
    }
    private void CloseHandler(GameObject obj) {
        gameObject.SetActive(false);
    }
}
