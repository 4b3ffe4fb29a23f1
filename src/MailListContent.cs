/*
 * Lists the player's mails and handles batch deletion. Each rebuild copies MailBoxCore's list into
 * mailInfoList and instantiates one MailBoxItem per mail from a template under the grid, so row i
 * matches mailInfoList[i]. Three channels keep it current: MailListChanged rebuilds the rows,
 * MailStatusChanged redraws every row in place, and MailOneChanged redraws one. Select mode shows
 * checkboxes and gathers ids through the rows' selection callbacks. Confirm or the delete-all
 * dialog then sends those ids to MailBoxCore, and opening a row forwards its id through
 * onOpenMailHandler.
 */
using System.Collections.Generic;
using game.module.mail;
using UnityEngine;

public class MailListContent : MonoBehaviour
{
    public Callback<int> onOpenMailHandler;
    public UIButton Btn_Select;
    public UIButton Btn_Confirm;
    public UIButton Btn_DeleteAll;
    public UIScrollView listContent;
    public UIGrid Grid_ListContent;
    public MailBoxItem ModeMailBoxItem;
    public UIScrollView SV_ListContent;
    public UIScrollBar ScrollBar;
    public UISprite Spr_SVMaskTop;
    public UISprite Spr_SVMaskBottom;
    public GameObject Obj_NoInfo;
    private MailBoxItem _mailBoxItem;
    private readonly List<MailBoxItem> mailBoxItemList = new List<MailBoxItem>();
    private readonly List<MailInfo> mailInfoList = new List<MailInfo>();
    /// <summary>
    /// Ids chosen for deletion, filled by row selection or by delete-all and emptied after each
    /// send or cancel.
    /// </summary>
    private readonly List<int> _delIdList = new List<int>();

    private void Awake()
    {
    }

    private void OnEnable()
    {
        Messenger.AddListener(MailBoxChannel.Get("MailListChanged"), OnMailListChangedHandler);
        Messenger<int>.AddListener(MailBoxChannel.Get("MailOneChanged"), OnMailOneChangedHandler);
        Messenger.AddListener(MailBoxChannel.Get("MailStatusChanged"), OnMailStatusChangedHandler);
        UIEventListener.Get(Btn_Select.gameObject).onClick = OnSelectHandler;
        UIEventListener.Get(Btn_Confirm.gameObject).onClick = OnConfirmHandler;
        UIEventListener.Get(Btn_DeleteAll.gameObject).onClick = OnDeleteAllHandler;
        SV_ListContent.onDragFinished = onDragFinished;

        // Each enable starts outside select mode, with Confirm hidden and Select shown.
        NGUITools.SetActive(Btn_Confirm.gameObject, false);
        NGUITools.SetActive(Btn_Select.gameObject, true);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(MailBoxChannel.Get("MailListChanged"), OnMailListChangedHandler);
        Messenger.RemoveListener(MailBoxChannel.Get("MailStatusChanged"), OnMailStatusChangedHandler);
        Messenger<int>.RemoveListener(MailBoxChannel.Get("MailOneChanged"), OnMailOneChangedHandler);
    }

    public void ChangeData()
    {
        OnMailListChangedHandler();
    }

    private void OnMailOneChangedHandler(int mailId)
    {
        for (var i = 0; i < mailBoxItemList.Count; i++)
        {
            // Relies on rows and mailInfoList sharing indexes; only the first row with the id is
            // redrawn.
            if (mailInfoList[i].mail_id == mailId)
            {
                mailBoxItemList[i].ChangeData(mailInfoList[i]);
                return;
            }
        }
    }

    private void OnMailStatusChangedHandler()
    {
        // Rows are redrawn without rebuilding, so MailBoxCore's list must have at least as many
        // entries as there are rows.
        mailInfoList.Clear();
        mailInfoList.AddRange(Singleton<MailBoxCore>.Instance.mailInfoList);
        for (var i = 0; i < mailBoxItemList.Count; i++)
        {
            mailBoxItemList[i].ChangeData(mailInfoList[i]);
        }
    }

    private void OnMailListChangedHandler()
    {
        mailInfoList.Clear();
        mailInfoList.AddRange(Singleton<MailBoxCore>.Instance.mailInfoList);
        CreateMailBoxItemList();
    }

    private void CreateMailBoxItemList()
    {
        ClearMailBoxItemList();
        for (var i = 0; i < mailInfoList.Count; i++)
        {
            // Copies the template row; parenting it and resetting position and scale leave layout
            // to the grid.
            var mailGo = Instantiate(ModeMailBoxItem.gameObject) as GameObject;
            mailGo.transform.parent = Grid_ListContent.transform;
            mailGo.transform.localPosition = Vector3.zero;
            mailGo.transform.localScale = Vector3.one;
            _mailBoxItem = mailGo.GetComponent<MailBoxItem>();
            _mailBoxItem.onSelectedHandler = OnSelectedHandler;
            _mailBoxItem.onOpenHandler = OnOpenHandler;
            _mailBoxItem.ChangeData(mailInfoList[i]);
            mailBoxItemList.Add(_mailBoxItem);
        }

        Grid_ListContent.enabled = true;
        Grid_ListContent.Reposition();

        Grid_ListContent.onReposition = OnReposition;
        // The top mask starts hidden, and onDragFinished shows it once the list is scrolled down.
        NGUITools.SetActive(Spr_SVMaskTop.gameObject, false);

        // An empty mailbox disables Select and delete-all and shows the no-mail notice.
        if (mailBoxItemList.Count == 0)
        {
            CFTools.SetButtonEnabled(Btn_Select, false);
            CFTools.SetButtonEnabled(Btn_DeleteAll, false);
            Obj_NoInfo.SetActive(true);
        }
        else
        {
            CFTools.SetButtonEnabled(Btn_Select);
            CFTools.SetButtonEnabled(Btn_DeleteAll);
            Obj_NoInfo.SetActive(false);
        }
    }

    private void OnReposition()
    {
        SV_ListContent.transform.localPosition = new Vector3(-4, 185, 0);
        // Puts the scroll view back at its start position and the bar at 0 after the grid
        // repositions.
        SV_ListContent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -158);
        ScrollBar.value = 0;
    }

    private void ClearMailBoxItemList()
    {
        for (var i = 0; i < mailBoxItemList.Count; i++)
        {
            Destroy(mailBoxItemList[i].gameObject);
        }

        mailBoxItemList.Clear();
    }

    private void OnSelectedHandler(int uid, bool isSelected)
    {
        if (isSelected)
        {
            // Selecting an id twice keeps one copy; deselecting rebuilds the list without any copy
            // of that id.
            if (!_delIdList.Contains(uid))
            {
                _delIdList.Add(uid);
            }
            TraceDelId();
        }
        else
        {
            var oldList = new List<int>();
            for (var i = 0; i < _delIdList.Count; i++)
            {
                if (_delIdList[i] != uid)
                {
                    oldList.Add(_delIdList[i]);
                }
            }
            _delIdList.Clear();
            _delIdList.AddRange(oldList);

            TraceDelId();
        }
    }

    private void OnOpenHandler(int uid)
    {
        Debug.Log("打开邮件,uid:" + uid);
        if (onOpenMailHandler != null)
        {
            onOpenMailHandler(uid);
        }
    }

    private void OnSelectHandler(GameObject go)
    {
        // Select mode is not entered on an empty list, and entering it drops any ids left from
        // before.
        if (mailBoxItemList.Count == 0) return;

        _delIdList.Clear();
        NGUITools.SetActive(Btn_Confirm.gameObject, true);
        NGUITools.SetActive(Btn_Select.gameObject, false);
        for (var i = 0; i < mailBoxItemList.Count; i++)
        {
            mailBoxItemList[i].ChangeSelectPanelShow(true);
        }
    }

    private void OnConfirmHandler(GameObject go)
    {
        NGUITools.SetActive(Btn_Confirm.gameObject, false);
        NGUITools.SetActive(Btn_Select.gameObject, true);
        for (var i = 0; i < mailBoxItemList.Count; i++)
        {
            mailBoxItemList[i].ChangeSelectPanelShow(false);
        }

        // Leaving select mode with nothing picked sends no request.
        if (_delIdList.Count > 0)
        {
            SendDelMsg();
        }
    }

    private void OnDeleteAllHandler(GameObject go)
    {
        _delIdList.Clear();
        bool hasAttach = false;
        bool hasNotRead = false;
        // Every mail's id is queued, and the prompt text depends on whether any mail still has
        // attachments or is unread.
        for (var i = 0; i < mailInfoList.Count; i++)
        {
            if (mailInfoList[i].attach.Count > 0)
            {
                hasAttach = true;
            }

            if (mailInfoList[i].is_read == 0)
            {
                hasNotRead = true;
            }

            _delIdList.Add(mailInfoList[i].mail_id);
        }

        string strTips = string.Empty;
        if (hasAttach)
        {
            strTips = Locallanguage.Get("sy_mail06");
        }
        else if (hasNotRead)
        {
            strTips = Locallanguage.Get("sy_mail06");
        }
        else
        {
            strTips = Locallanguage.Get("sy_mail09");
        }

        Singleton<SystemTipsManager>.Instance.Alert(
                                                    strTips,
                                                    alertBtnType =>
                                                    {
                                                        // Yes sends the queued ids and Cancel discards them.
                                                        // Any other button result leaves them until the next
                                                        // Select or delete-all clears the list.
                                                        if (alertBtnType == AlertBtnType.Yes)
                                                        {
                                                            SendDelMsg();
                                                        }

                                                        if (alertBtnType == AlertBtnType.Cancel)
                                                        {
                                                            OnCancelDelHandler();
                                                        }
                                                    });
    }

    private void SendDelMsg()
    {
        TraceDelId();
        Singleton<MailBoxCore>.Instance.RequestDelMail(_delIdList);
        // Cleared after the request so the next selection starts empty.
        _delIdList.Clear();
    }

    private void OnCancelDelHandler()
    {
        _delIdList.Clear();
    }

    private void TraceDelId()
    {
        string str = string.Empty;
        for (var i = 0; i < _delIdList.Count; i++)
        {
            // Logs the ids comma-separated with a trailing comma, e.g. ids 3 and 7 give "3,7,".
            str += (_delIdList[i] + ",");
        }
        Debug.Log(str);
    }

    private void onDragFinished()
    {
        // The top mask shows once the bar passes 0.05, and the bottom mask shows while the bar is
        // below 0.95. At 0.5 both show; at 0 only the bottom shows.
        if (ScrollBar.value > 0.05)
        {
            NGUITools.SetActive(Spr_SVMaskTop.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_SVMaskTop.gameObject, false);
        }

        if (ScrollBar.value < 0.95)
        {
            NGUITools.SetActive(Spr_SVMaskBottom.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(Spr_SVMaskBottom.gameObject, false);
        }
    }
}
