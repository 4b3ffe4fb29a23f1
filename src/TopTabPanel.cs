/*
 * Builds the top bar of counters. Show creates a panel under a parent, records the tab types and
 * creates one TopTabItem per type from a template chosen by the model type, laid out by a UIGrid.
 * While enabled, it listens for the PlayerDataChanged message and refreshes every item's number.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopTabPanel : MonoBehaviour
{
    public UIGrid Grid_Tab;

    private TabModelType _tabModelType;
    private TopTabItem _TopTabItem;
    private static TopTabPanel _Instance;

    public static TopTabPanel Instance
    {
        get
        {
            if (_Instance == null)
            {
                // Created lazily under the UIManager root the first time it is read. Show creates
                // separate panels and does not set this field.
                _Instance = Singleton<HudManager>.Instance.Create<TopTabPanel>("TopTabPanel/TopTabPanel", UIManager.mInstance.transform);
            }
            return _Instance;
        }
    }

    private Vector3 _position = new Vector3(-15, -35, 0);

    private List<TopTabType> _TopTabTypeList = new List<TopTabType>();
    private List<TopTabItem> _TopTabItemList = new List<TopTabItem>();

    void OnEnable()
    {
        // Removing before adding keeps a single registration across repeated enable cycles.
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
        Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
    }
    void Start()
    {
        
    }
    void OnDisable()
    {
    }
    void OnDestroy()
    {
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
    }
    public static GameObject Show(Transform parent,TabModelType tabModelType, params TopTabType[] args)
    {
        TopTabPanel _TopTabPanel = Singleton<HudManager>.Instance.Create<TopTabPanel>("TopTabPanel/TopTabPanel", parent);

        _TopTabPanel.initUI(tabModelType,args);

        return _TopTabPanel.gameObject;
    }


    private void initUI(TabModelType tabModelType, params TopTabType[] args)
    {
        // Draws one depth above the parent's panel, so the parent must have a UIPanel.
        this.transform.GetComponent<UIPanel>().depth = this.transform.parent.GetComponent<UIPanel>().depth + 1;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        _tabModelType = tabModelType;
        _TopTabTypeList.Clear();
        for (int i = 0; i < args.Length; i++)
        {
            _TopTabTypeList.Add(args[i]);
            
        }
        // Old items are destroyed before the new list is built, so calling initUI again replaces
        // the tabs.
        ClearTabList();
        CreateTabList();
    }
    public void ResetPosition(Vector3 offsetPosition)
    {
        Vector3 _tmpPos = Grid_Tab.transform.localPosition;
        // Shifts the grid by the offset; the onReposition callback sets it back to _position
        // whenever it runs.
        _tmpPos.x += offsetPosition.x;
        _tmpPos.y += offsetPosition.y;
        _tmpPos.z += offsetPosition.z;
        Grid_Tab.transform.localPosition = _tmpPos;
    }
    public void Close()
    {

    }

    private void CreateTabList()
    {
        for (int i = 0; i < _TopTabTypeList.Count; i++)
        {
            // The template is chosen by appending the model type's enum name to the folder path.
            GameObject _modelGo = Singleton<HudManager>.Instance.Create("TopTabPanel/" + _tabModelType.ToString(), Grid_Tab.transform);
            _modelGo.SetActive(true);
            _TopTabItem = _modelGo.GetComponent<TopTabItem>();
            _TopTabItem.ChangeData(_TopTabTypeList[i]);
            _TopTabItemList.Add(_TopTabItem);

        }
        ExecuteGridFunc();
    }

    private void ExecuteGridFunc()
    {
        Grid_Tab.enabled = true;
        Grid_Tab.Reposition();
        // Registers ResetTabPosition so the grid returns to (-15, -35, 0) whenever it reports a
        // reposition.
        Grid_Tab.onReposition = ResetTabPosition;
    }
    private void ResetTabPosition()
    {
        Grid_Tab.transform.localPosition = _position;
    }
    private void ClearTabList()
    {
        for (int i = 0; i < _TopTabItemList.Count; i++)
        {
            Destroy(_TopTabItemList[i].gameObject);
        }
        _TopTabItemList.Clear();
    }

    private void OnPlayerDataChangedHandler()
    {
        for (int i = 0; i < _TopTabItemList.Count; i++)
        {
            _TopTabItemList[i].Refresh();
        }
    }
}
