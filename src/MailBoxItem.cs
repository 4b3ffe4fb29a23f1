/*
 * Renders one row of the mail list from a MailInfo: ChangeData resolves sender, title and content
 * (server text or localized template text, then filled with typed parameters), then draws read
 * state, attachment icon, send date, remaining days and a content preview cut short past two
 * lines. Clicking the row reports the mail id through onOpenHandler. Clicking the select box
 * toggles selection, asking for confirmation first when selecting a mail that has attachments or
 * is unread, and reports the id and new state through onSelectedHandler. ChangeData must run
 * before any click, since every handler reads _mailInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.mail;

public class MailBoxItem : MonoBehaviour
{
    /// <summary>
    /// Receives the mail id and whether the row is now selected, after each toggle.
    /// </summary>
    public Callback<int, bool> onSelectedHandler;
    public Callback<int> onOpenHandler;

    public UISprite Spr_NoRead;
    public GameObject Obj_Select;
    public UISprite Spr_Selected;
    public UILabel Lab_Sender;
    public UILabel Lab_Title;
    public UILabel Lab_CreateTime;
    public UILabel Lab_RemainTime;
    public UILabel Lab_Content;
    public UISprite Spr_hasAttach;//附件

    /// <summary>
    /// Days the mail is kept: 30 for mail_type 0, the template's deletetime for mail_type 1; drives
    /// the remaining-days label.
    /// </summary>
    private int _deletetime = 0;//保存时间 
    private MailInfo _mailInfo;
    private MailModel _mailModel;
    private string _title = string.Empty;
    private string _sender = string.Empty;
    private string _content = string.Empty;
    private System.DateTime _createDateTime;
    private bool _isSelected = false;

    void OnEnable()
    {
        // Assignment rather than += keeps a single handler per object even when the row is enabled
        // repeatedly.
        UIEventListener.Get(Obj_Select).onClick = OnSelectHandler;
        UIEventListener.Get(gameObject).onClick = OnOpenHandler;
        NGUITools.SetActive(Spr_Selected.gameObject, false);
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 邮件数据改变
    /// </summary>
    /// <param name="mailInfo">邮件数据</param>
    public void ChangeData(MailInfo mailInfo)
    {
        _mailInfo = mailInfo;
        InitData();
        InitUI();
    }

    /// <summary>
    /// 整理邮件数据
    /// </summary>
    private void InitData()
    {
        _isSelected = false;
        // Looked up for every mail, but only read for mail_type 1.
        _mailModel = CTable<int, MailModel, MailList>.Find(_mailInfo.template_id);
        //整理邮件信息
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

        List<string> construct = new List<string>();
        List<string> stringPara = new List<string>();
        List<string> intPara = new List<string>();
        // Parameters are routed by type in their original order: type 0 fills the sender, 1 the
        // title, 2 the content; e.g. [(1,"A"),(2,"5"),(1,"B")] gives title arguments A, B and
        // content argument 5.
        for (int i = 0; i < _mailInfo.mailParamMsg.Count; i++)
        {
            MailParamMsg msg = _mailInfo.mailParamMsg[i];
            if (msg.type == 0) { construct.Add(msg.value); }
            else if (msg.type == 1) { stringPara.Add(msg.value); }
            else if (msg.type == 2) { intPara.Add(msg.value); }
        }
        _sender = CFTools.GetFormat(_sender, construct);
        _title = CFTools.GetFormat(_title, stringPara);
        _content = CFTools.GetFormat(_content, intPara);

        // create_time is seconds since the Unix epoch, so it is added to the epoch start.
        System.DateTime logTimeSpam = new System.DateTime(1970, 1, 1);
        _createDateTime = logTimeSpam.AddSeconds(_mailInfo.create_time);
    }

    /// <summary>
    /// 初始化UI表现
    /// </summary>
    private void InitUI()
    {
        ChangeReadStatus();
        ChangeSelectPanelShow(false);
        Lab_Title.text = _title;
        Lab_Sender.text = _sender;

        if (_mailInfo.attach.Count == 0)
        {
            Spr_hasAttach.gameObject.SetActive(false);
        }
        else
        {
            Spr_hasAttach.gameObject.SetActive(true);

            // The icon switches to the diamond sprite only when some attachment has itemId 1001;
            // otherwise it keeps its current sprite.
            foreach (var item in _mailInfo.attach)
            {
                if (item.itemId == 1001)
                {
                    Spr_hasAttach.spriteName = "diamond";
                    break;
                }
            }
        }

        //发送时间
        Lab_CreateTime.text = Locallanguage.GetFormat("sy_mail11", _createDateTime.Year, _createDateTime.Month, _createDateTime.Day);
        //剩余时间
        long updateTimes = SingletonUnity<GameManager>.Instance.serverTime - _mailInfo.create_time;
        // Whole days elapsed, truncated by integer division at 86400 seconds per day; e.g.
        // _deletetime 30 with 216000 seconds elapsed gives result 2 and a label of 28, and the
        // value is clamped to 0 once the mail is older than _deletetime days.
        long result = updateTimes / 86400;
        Lab_RemainTime.text = Locallanguage.GetFormat("sy_mail05", Mathf.Max((float)(_deletetime - result), 0f));
        ShowMailContent();
    }

    /// <summary>
    /// 根据当地语言切换邮件内容，超过两行时截断，追加"..."
    /// 中文35，英文70
    /// </summary>
    private void ShowMailContent()
    {
        Lab_Content.text = _content;

        // A label taller than two font-size heights means more than two lines; the preview is then
        // cut to GetSplitNum characters (or the full length if shorter), then to the text before
        // the first newline, with "..." appended.
        if ((float)Lab_Content.height / (float)Lab_Content.fontSize > 2f)
        {
            string showStr = _content.Substring(0, Mathf.Min(GetSplitNum(), _content.Length));
            showStr = showStr.Split('\n')[0] + "...";
            Lab_Content.text = showStr;
        }
    }

    //断句
    private int GetSplitNum()
    {
        switch (Locallanguage.languageType)
        {
            case LanguageType.Chinese:
                return 35;
            case LanguageType.Thailand:
            case LanguageType.English:
            case LanguageType.Japan:
            case LanguageType.Korea:
                return 70;
        }
        // Languages not listed fall back to the Chinese limit of 35.
        return 35;
    }

    /// <summary>
    /// 根据mail状态改变邮件状态前面图标
    /// </summary>
    public void ChangeReadStatus()
    {
        // The unread marker shows only while is_read is 0.
        NGUITools.SetActive(Spr_NoRead.gameObject, (_mailInfo.is_read == 0) ? true : false);
    }

    /// <summary>
    /// 邮件选择状态改变
    /// </summary>
    /// <param name="show">If set to <c>true</c> show.</param>
    public void ChangeSelectPanelShow(bool show)
    {
        // Always clears the selection state and its check mark without calling onSelectedHandler,
        // then shows or hides the select box.
        NGUITools.SetActive(Spr_Selected.gameObject, false);
        _isSelected = false;
        NGUITools.SetActive(Obj_Select, show);
    }

    /// <summary>
    /// 选择邮件，用于批量删除未读有附件的邮件
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnSelectHandler(GameObject go)
    {
        // Selecting asks for confirmation first, checking attachments before unread status;
        // deselecting toggles at once. Any answer but Yes leaves the selection unchanged.
        if (!_isSelected)
        {
            if (_mailInfo.attach.Count > 0)
            {
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_mail04"), (AlertBtnType alertBtnType) =>
                {
                    if (alertBtnType != AlertBtnType.Yes)
                    {
                        return;
                    }
                    DoDelCallback();
                });
            }
            else if (_mailInfo.is_read == 0)
            {
                Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("sy_mail10"), (AlertBtnType alertBtnType) =>
                {
                    if (alertBtnType != AlertBtnType.Yes)
                    {
                        return;
                    }
                    DoDelCallback();
                });
            }
            else
            {
                DoDelCallback();
            }
        }
        else
        {
            DoDelCallback();
        }
    }

    /// <summary>
    /// 选择邮件，返回ID
    /// </summary>
    private void DoDelCallback()
    {
        // Flips the selection, shows the check mark to match and reports the mail id with the new
        // state.
        _isSelected = !_isSelected;
        NGUITools.SetActive(Spr_Selected.gameObject, _isSelected);
        if (onSelectedHandler != null)
        {
            onSelectedHandler(_mailInfo.mail_id, _isSelected);
        }
    }

    /// <summary>
    /// 打开邮件
    /// </summary>
    /// <param name="go">点击对象</param>
    private void OnOpenHandler(GameObject go)
    {
        if (onOpenHandler != null)
        {
            onOpenHandler(_mailInfo.mail_id);
        }
    }
}
