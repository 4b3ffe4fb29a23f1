/*
 * Lists the stages for one recipe data object as rows in a scroll view. ChangeData stores the data
 * and a close callback, then InitUI destroys the rows it made before and creates one HcSourceItem
 * per stage id. The return button runs the stored close callback when one was given.
 */
using System.Collections.Generic;

using UnityEngine;

public class HcSourceContent : MonoBehaviour
{
    public UIScrollView scrollView;

    public UIButton Btn_Return;

    private Callback _OnCloseHandler;

    private List<int> _stageList = new List<int>();

    private HeChengData _heChengData;

    private List<HcSourceItem> _itemList = new List<HcSourceItem>();

    private HcSourceItem _SourceItem;

    void Awake()
    {

    }
    void OnEnable()
    {
        UIEventListener.Get(Btn_Return.gameObject).onClick = OnClickHandler;
    }
    void Start()
    {

    }

    void Update()
    {

    }
    void OnDisable()
    {

    }

    public void ChangeData(HeChengData heChengData, Callback onCloseHandler)
    {
        _heChengData = heChengData;
        _OnCloseHandler = onCloseHandler;
        _stageList = _heChengData.stageList;
        InitUI();
    }

    private void InitUI()
    {
        // Old rows are destroyed first, so calling ChangeData again replaces the list instead of
        // stacking new rows on the old ones.
        ClearItemList();
        for (int i = 0; i < _stageList.Count; i++)
        {
            _SourceItem = Singleton<HudManager>.Instance.Create<HcSourceItem>("ItemFunctionPanel/HeCheng/HcSourceItem", scrollView.transform);
            // Rows are spaced 85 units apart going down: row 0 sits at y 0 and row 2 at y -170.
            _SourceItem.transform.localPosition = new Vector3(0, i * -85, 0);
            // Only the last row is passed false, so separator lines appear between rows but not
            // after the final one.
            _SourceItem.ChangeData(i, _stageList[i], i == _stageList.Count - 1 ? false : true);
            _itemList.Add(_SourceItem);
        }
        // The scroll view is reset after all rows exist, and then its transform is moved to a
        // fixed offset.
        scrollView.ResetPosition();
        scrollView.transform.localPosition = new Vector3(0, -35, 0);
    }

    private void ClearItemList()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            Destroy(_itemList[i].gameObject);
        }
        _itemList.Clear();
    }

    private void OnClickHandler(GameObject button)
    {
        if (_OnCloseHandler != null)
        {
            _OnCloseHandler();
        }
    }
}
