/*
 * Character icon chooser. Each OnEnable loads two CharacterIconClass sections, set up with indices
 * 0 and 1, into a UITable and lays them out. While open, every "CharaIconItemClick" message
 * re-lays out the table. OnBaseDisable destroys the sections and unsubscribes. The
 * "ChangeIconRefresh" message notifies listeners, broadcasts PlayerDataChanged and closes the
 * panel.
 */
using System;
using UnityEngine;
using game.module.question;
using System.Collections.Generic;

public class ChangeIconScript : BasePanelScript
{
    public GameObject go_Close;

    public UIScrollView scrollView;

    public UITable table;

    public UIScrollBar scrollBar;

    public delegate void CloseOnClickDel();
    public CloseOnClickDel CloseOnClickHandler;

    public Callback OnRefreshHandler;

    /// <summary>
    /// 已解锁的英雄
    /// </summary>
    private List<CharacterIconClass> list_Icons = new List<CharacterIconClass>();

    void Start()
    {
        UIEventListener.Get(go_Close).onClick = Close_OnClickHandler;
        Messenger.AddListener("ChangeIconRefresh", Refresh);
    }



    /// <summary>
    /// The clicked id is ignored; only the table layout is recomputed.
    /// </summary>
    void viewFresh(int id)
    {
        table.Reposition();
    }

    void OnEnable()
    {
        scrollBar.value = 0;
        Messenger<int>.AddListener("CharaIconItemClick",viewFresh);

        for (int i = 0; i < 2; i++)
        {
            CharacterIconClass _class = Singleton<HudLoader>.Instance.Load<CharacterIconClass>("Character/CharacterIcon_Class");
            _class.gameObject.transform.parent = table.transform;
            _class.gameObject.transform.localPosition = Vector3.one;
            _class.gameObject.transform.localScale = Vector3.one;

            _class.GetComponent<CharacterIconClass>().SetData(i);

            list_Icons.Add(_class);
        }

        // The table is enabled before Reposition so the newly parented sections are arranged.
        table.enabled = true;
        table.Reposition();
    }

	private void Close_OnClickHandler(GameObject target)
    {
        if (null != target)
        {
            NGUITools.SetActive(gameObject, false);
        }
        if (CloseOnClickHandler != null)
        {
            CloseOnClickHandler();
        }
    }

    private void Refresh()
    {
        if (OnRefreshHandler != null)
        {
            OnRefreshHandler();
        }
        Messenger.Invoke(MainChannel.Get("PlayerDataChanged"));

        Close_OnClickHandler(go_Close);
        Debug.Log("我在换头像");
    }

    public void Show()
    {
        SetShow(true);
    }
    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        for (int i = 0; i < list_Icons.Count; i++)
        {
            UnityEngine.Object.Destroy(list_Icons[i].gameObject);
        }
        list_Icons.Clear();

        // This removal pairs with the AddListener in OnEnable, so each open holds exactly one
        // subscription.
        Messenger<int>.RemoveListener("CharaIconItemClick", viewFresh);
    }
}
