/*
 * Shows one mail in a popup. ChangeData loads the mail from MailBoxCore and takes its sender,
 * title and body either from the mail itself (type 0) or from localized template keys (type 1). It
 * fills their placeholders from the mail's parameters, marks the mail read on the server if
 * needed, and builds the labels and attachment grid. Claiming attachments only sends a request;
 * the MailAttachStatusChanged message then clears the grid and emits MailOneChanged for the list.
 * Close and delete play a scale-out, and the popup deactivates when the base alpha tween ends.
 */
using System;
using System.Collections.Generic;
using game.module.mail;
using UnityEngine;

public class MailInfoContent : SystemTipsBase
{
    public UIButton Btn_Close;
    public UIButton Btn_Detele;
    public UIButton Btn_Attach;
    public UILabel Lab_SenderTitle;
    public UILabel Lab_Sender;
    public UILabel Lab_Title;
    public UILabel Lab_CreateTime;
    public UILabel Lab_Content;
    public UILabel Lab_Attach;
    public GameObject Obj_Attach;
    public UIScrollView ScrollView;
    public BoxCollider ScrollViewCollider;
    private string _title = string.Empty;
    private string _sender = string.Empty;
    private string _content = string.Empty;
    private int _deletetime;
    private MailInfo _mailInfo;
    private MailModel _mailModel;
    private DateTime _createDateTime;
    private ItemBox _itemBox;
    private List<ItemBox> _itemBoxList = new List<ItemBox>();
    private List<GameObject> _lineList = new List<GameObject>();

    private void OnEnable()
    {
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;
        UIEventListener.Get(Btn_Detele.gameObject).onClick = OnDeleteHandler;
        UIEventListener.Get(Btn_Attach.gameObject).onClick = OnAttachHandler;
        Messenger.AddListener(MailBoxChannel.Get("MailAttachStatusChanged"), OnMailAttachStatusChangedHandler);
        Messenger.AddListener(MailBoxChannel.Get("MailAttachStatusChanged"), OnMailAttachStatusChangedHandler);
        ResetPosition();
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(MailBoxChannel.Get("MailAttachStatusChanged"), OnMailAttachStatusChangedHandler);
        Messenger.RemoveListener(MailBoxChannel.Get("MailAttachStatusChanged"), OnMailAttachStatusChangedHandler);
        ClearItemBoxList();
    }

    public void ChangeData(int mailId)
    {
        _mailInfo = Singleton<MailBoxCore>.Instance.GetMailInfo(mailId);
        _mailModel = CTable<int, MailModel, MailList>.Find(_mailInfo.template_id);

        // Mail types other than 0 and 1 keep the strings left in the fields by the previously
        // shown mail.
        if (_mailInfo.mail_type == 0)
        {
            _sender = _mailInfo.send_name;
            _title = _mailInfo.title;
            _content = _mailInfo.content;
            _deletetime = 30;
        }
        else if (_mailInfo.mail_type == 1)
        {
            _sender = Locallanguage.Get(_mailModel.sender);
            _title = Locallanguage.Get(_mailModel.mail_title);
            _content = Locallanguage.Get(_mailModel.mail_content);
            _deletetime = _mailModel.deletetime;
        }

        var sList = new List<string>();
        var tList = new List<string>();
        var cList = new List<string>();

        // Parameters are split by target: type 0 fills the sender, 1 the title and 2 the content,
        // while other types are dropped. Each list keeps the parameters' order.
        for (var i = 0; i < _mailInfo.mailParamMsg.Count; i++)
        {
            MailParamMsg paramMsg = _mailInfo.mailParamMsg[i];
            if (paramMsg.type == 0)
            {
                sList.Add(paramMsg.value);
            }
            else if (paramMsg.type == 1)
            {
                tList.Add(paramMsg.value);
            }
            else if (paramMsg.type == 2)
            {
                cList.Add(paramMsg.value);
            }
        }
        _sender = CFTools.GetFormat(_sender, sList);
        _title = CFTools.GetFormat(_title, tList);
        _content = CFTools.GetFormat(_content, cList);

        var dt = new DateTime(1970, 1, 1);
        // create_time is treated as seconds since the Unix epoch; only year, month and day are
        // shown.
        _createDateTime = dt.AddSeconds(_mailInfo.create_time);

        SendReadMail();
        InitUI();
    }

    private void SendReadMail()
    {
        // is_read 1 means the mail is already read, so no request is sent again.
        if (_mailInfo.is_read == 1) return;

        Singleton<MailBoxCore>.Instance.RequestReadNewMailMsg(_mailInfo.mail_id);
    }

    private void InitUI()
    {
        Lab_CreateTime.text = Locallanguage.GetFormat("sy_mail11", _createDateTime.Year, _createDateTime.Month, _createDateTime.Day);
        Lab_SenderTitle.text = Locallanguage.Get("sy_mail03") + ":";
        Lab_Sender.text = _sender;
        Lab_Title.text = _title;
        Lab_Content.text = _content;
        Lab_Attach.text = Locallanguage.Get("sy_mail02") + ":";
        // Without attachments the delete button is centred alone; with them, attach sits at x 100
        // and delete at x -100.
        if (_mailInfo.attach.Count <= 0)
        {
            Obj_Attach.SetActive(false);
            Btn_Attach.gameObject.SetActive(false);
            Btn_Detele.transform.localPosition = new Vector3(0f, Btn_Detele.transform.localPosition.y, 0f);
        }
        else
        {
            Obj_Attach.SetActive(true);
            Btn_Attach.gameObject.SetActive(true);
            Btn_Attach.transform.localPosition = new Vector3(100f, Btn_Attach.transform.localPosition.y, 0f);
            Btn_Detele.transform.localPosition = new Vector3(-100f, Btn_Detele.transform.localPosition.y, 0f);
        }

        CreateItemBoxList();
    }

    private void CreateItemBoxList()
    {
        var vec3 = Obj_Attach.transform.localPosition;
        // Places the attachment block 10 units below the bottom of the content label but never
        // above -260. Example: content at y -100 with height 300 gives -410; with height 50 it
        // gives -160, clamped to -260.
        vec3.y = Mathf.Min(Lab_Content.transform.localPosition.y - Lab_Content.localSize.y - 10f, -260f);
        Obj_Attach.transform.localPosition = vec3;

        ClearItemBoxList();
        for (var i = 0; i < _mailInfo.attach.Count; i++)
        {
            // Lays items in rows of four, 100 apart horizontally and 110 vertically; item 5 lands
            // in column 1, row 1 at (150, -190).
            _itemBox = Singleton<HudManager>.Instance.CreateItemBox(Obj_Attach.transform, new Vector3(100 * (i % 4) + 50, -110 * (i / 4) - 80, 0), false);
            _itemBox.ChangeData(_mailInfo.attach[i].itemId,_mailInfo.attach[i].cnt, GridItemNumType.Custom);
            _itemBoxList.Add(_itemBox);
        }
    }

    private void ResetPosition()
    {
        var vec3 = Lab_Sender.transform.localPosition;
        // Puts the sender name 5 units right of the end of its title label.
        vec3.x = Lab_SenderTitle.transform.localPosition.x + Lab_SenderTitle.localSize.x + 5f;
        Lab_Sender.transform.localPosition = vec3;

        // Sizes the drag collider to reach 200 below the attachment block, e.g. a block at y -410
        // gives height 610 centred at y -305. It uses the block position held when the popup is
        // enabled.
        ScrollViewCollider.size = new Vector3(420f, -Obj_Attach.transform.localPosition.y + 200f, 0f);
        ScrollViewCollider.center = new Vector3(210f, -ScrollViewCollider.size.y / 2, 0f);
        ScrollView.ResetPosition();
        ScrollView.transform.localPosition = new Vector3(-210f, 205f, 0);
        ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(210f, -205f);
    }

    private void ClearItemBoxList()
    {
        for (var i = 0; i < _itemBoxList.Count; i++)
        {
            Destroy(_itemBoxList[i].gameObject);
        }

        _itemBoxList.Clear();
    }

    private void OnCloseHandler(GameObject go)
    {
        CloseTween(1f, 1f, 0.25f, 0f);
    }

    private void OnDeleteHandler(GameObject go)
    {
        // Asks for confirmation only when attachments remain, and the mail is then deleted only on
        // Yes.
        if (_mailInfo.attach.Count > 0)
        {
            Singleton<SystemTipsManager>.Instance.Alert(
                                                        Locallanguage.Get("sy_mail06"),
                                                        alertBtnType =>
                                                        {
                                                            if (alertBtnType != AlertBtnType.Yes) return;

                                                            DelMail();
                                                        });
            return;
        }

        DelMail();
    }

    private void DelMail()
    {
        Singleton<MailBoxCore>.Instance.RequestDelMail(_mailInfo.mail_id);
        CloseTween(1f, 1f, 0.25f, 0f);
    }

    private void OnAttachHandler(GameObject go)
    {
        // The UI is not changed here; it waits for MailAttachStatusChanged.
        Singleton<MailBoxCore>.Instance.RequestGetAttach(_mailInfo.mail_id);
    }

    private void OnMailAttachStatusChangedHandler()
    {
        Lab_Attach.text = string.Empty;
        Btn_Attach.gameObject.SetActive(false);
        Btn_Detele.transform.localPosition = new Vector3(0f, Btn_Detele.transform.localPosition.y, Btn_Detele.transform.localPosition.z);
        ClearItemBoxList();
        // Emptying attach means a later delete skips the confirmation, and MailOneChanged lets the
        // list redraw this mail's row.
        _mailInfo.attach.Clear();
        Messenger<int>.Invoke(MailBoxChannel.Get("MailOneChanged"), _mailInfo.mail_id);
    }

    public override void CloseTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.CloseTween(from, to, duration, delay);
        // Scale is reset to one before shrinking to zero with easeInBack over the given duration.
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeInBack, "oncompletetarget", gameObject));
    }

    public override void OpenTween(float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
    {
        base.OpenTween(from, to, duration, delay);
        // Starts from zero scale and grows to one with easeOutBack.
        gameObject.transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", duration, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject));
    }

    protected override void OnEndTweenAlphaCompleteHandler()
    {
        base.OnEndTweenAlphaCompleteHandler();
        // Deactivating here triggers OnDisable, which removes the listeners and destroys the item
        // boxes.
        gameObject.SetActive(false);
    }
}
