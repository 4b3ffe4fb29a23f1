using UnityEngine;
using game.module.activity;

/// <summary>
/// One row of the activity panel's left list: the activity's title, a mark while it has not yet
/// opened, and a selected state. index is the activity's place in
/// OperationalActivityCore.ioActivityItemList; a click reports it to the panel's callback.
/// </summary>
public class OperationalActivityItem : MonoBehaviour
{
    public int index;
    public UIButton button_This;
    public UILabel label_OperationalActivityName;
    public GameObject gameObject_SelectSprite;
    public GameObject gameObject_Expect;       // 待开启
    private System.Action<int> button_ThisOnClickEvent;

    private void Awake()
    {
        EventDelegate.Add(button_This.onClick, Button_ThisOnClickHandler);
    }

    public void SetUI(int index, OperationalActivityStatus operationalActivityStatus, System.Action<int> onClickEvent)
    {
        this.index = index;
        button_ThisOnClickEvent = onClickEvent;
        IOActivityItem ioActivityItem = Singleton<OperationalActivityCore>.Instance.ioActivityItemList[index];
        label_OperationalActivityName.text = ioActivityItem.title;
        gameObject_Expect.SetActive(operationalActivityStatus == OperationalActivityStatus.Expect);
    }

    public void SetSelectedStatus()
    {
        gameObject_SelectSprite.SetActive(true);
    }

    public void SetDeselectedStatus()
    {
        gameObject_SelectSprite.SetActive(false);
    }

    /// <summary>
    /// The panel also calls this to select its first row.
    /// </summary>
    public void Button_ThisOnClickHandler()
    {
        if (button_ThisOnClickEvent != null)
        {
            button_ThisOnClickEvent(index);
        }
    }
}
