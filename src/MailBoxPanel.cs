/*
 * Hosts the mailbox: each enable returns to the list view, binds the close button and refreshes
 * the list, and opening a mail from the list loads that id into the detail view, shows it and
 * plays its opening tween.
 */
using UnityEngine;
using game.module.mail;

public class MailBoxPanel : BasePanelScript
{
    public UIButton Btn_Close;

    public MailListContent mailListContent;
    public MailInfoContent mailInfoContent;

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        mailInfoContent.gameObject.SetActive(false);
        mailListContent.gameObject.SetActive(true);
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;
        ChangeData();
    }

    private void ChangeData()
    {
        mailListContent.ChangeData();
        // Set again on every refresh so mails opened from the list route back to
        // onOpenMailHandler.
        mailListContent.onOpenMailHandler = onOpenMailHandler;
    }

    /// <summary>
    /// 关闭邮件系统界面响应
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnCloseHandler(GameObject go)
    {
        UIManager.mInstance.Close();
    }

    /// <summary>
    /// 打开邮件响应
    /// </summary>
    /// <param name="mailId">Mail identifier.</param>
    private void onOpenMailHandler(int mailId)
    {
        mailInfoContent.ChangeData(mailId);
        mailInfoContent.gameObject.SetActive(true);
        mailInfoContent.OpenTween(0f, 1f, 0.25f, 0);
    }
}
