/*
 * Keeps the client's mail list in step with server replies and sends mail requests. Each reply
 * handler changes mailInfoList, recounts unread mail for the main-menu tip, and raises a
 * MailBoxChannel event so panels redraw. The list stays ordered with unread mail first, each group
 * newest first. Delete requests only send ids; the local list changes when the server's delete,
 * read or attachment reply arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using game.module.mail;

/// <summary>
/// MailBoxCore.cs
/// Des:邮箱数据处理模块
/// </summary>

public class MailBoxCore : Singleton<MailBoxCore>
{
    /// <summary>
    /// Replaced by new list objects on sort and delete, so holders of an old reference will not see
    /// later changes.
    /// </summary>
    public List<MailInfo> mailInfoList = new List<MailInfo>();

    public void ReceiveS2CListMail(S2CListMail msg)
    {
        for (int i = 0; i < msg.mailInfoList.Count; i++)
        {
            Debug.Log("New Mail,mail_id:" + msg.mailInfoList[i].mail_id + ",template_id:" + msg.mailInfoList[i].template_id);
            // New mail is merged, not replaced; an id already held, even one added earlier from
            // the same message, is skipped.
            if (!CheckSameMail(msg.mailInfoList[i].mail_id))
            {
                mailInfoList.Add(msg.mailInfoList[i]);
            }
        }

        // Sorting runs before the tip count and event, so listeners see the final order.
        MailListSort();
        SetMailTips();
        Messenger.Invoke(MailBoxChannel.Get("MailListChanged"));
    }

    public void ReceiveS2CGetAttach(S2CGetAttach msg)
    {
        Debug.Log("接收获取附件消息,mail_id:" + msg.mail_id + ",is_del:" + msg.is_del);
        MailInfo mailInfo = GetMailInfo(msg.mail_id);
        // A reply for mail not held locally is ignored.
        if (mailInfo == null) { return; }

        AwardListPanel.Instance.Show(GetItemStructList(mailInfo.attach));
        // Attachments are shown first and then cleared, so the mail stays but has nothing left to
        // claim.
        mailInfo.attach.Clear();
        Messenger.Invoke(MailBoxChannel.Get("MailAttachStatusChanged"));
        // A non-zero is_del also removes the mail after the award panel is shown.
        if (msg.is_del == 0) { return; }
        DeleteMail(new List<int>() { msg.mail_id });
    }

    List<ItemStruct> GetItemStructList(List<MailAttach> mailAttachList)
    {
        List<ItemStruct> structs = new List<ItemStruct>();
        for (int i = 0; i < mailAttachList.Count; i++)
        {
            structs.Add(new ItemStruct(mailAttachList[i].itemId, mailAttachList[i].cnt));
        }
        return structs;
    }

    public void ReceiveS2CReadNewMailMsg(S2CReadNewMailMsg msg)
    {
        Debug.Log("接收邮件阅读消息,mail_id:" + msg.mail_id + ",is_del:" + msg.is_del);
        MailInfo info = GetMailInfo(msg.mail_id);
        // Marking it read before sorting moves it into the read group.
        if (info != null) { info.is_read = 1; }
        MailListSort();
        SetMailTips();
        Messenger.Invoke(MailBoxChannel.Get("MailStatusChanged"));
        if (msg.is_del == 0) { return; }

        List<int> list = new List<int>();
        list.Add(msg.mail_id);
        DeleteMail(list);
    }

    public void ReceiveS2CDelMail(S2CDelMail msg)
    {
        Debug.Log("接收邮件删除消息,count:" + msg.mail_id.Count);
        DeleteMail(msg.mail_id);
    }

    /// <summary>
    /// Sends the ids already held along with the request.
    /// </summary>
    public void RequestListMail()
    {
        C2SListMail msg = new C2SListMail();
        msg.mail_id.AddRange(MailIdList);

        Messenger<C2SListMail>.Invoke(ClientNetEvent.C2SListMail.ToString(), msg);
    }

    public void RequestGetAttach(int mailId)
    {
        C2SGetAttach msg = new C2SGetAttach();
        msg.mail_id = mailId;

        Messenger<C2SGetAttach>.Invoke(ClientNetEvent.C2SGetAttach.ToString(), msg);
    }

    public void RequestDelMail(int mailId)
    {
        C2SDelMail msg = new C2SDelMail();
        msg.mail_id.Add(mailId);

        Messenger<C2SDelMail>.Invoke(ClientNetEvent.C2SDelMail.ToString(), msg);
    }

    public void RequestDelMail(List<int> mailIdList)
    {
        C2SDelMail msg = new C2SDelMail();
        msg.mail_id.AddRange(mailIdList);

        Messenger<C2SDelMail>.Invoke(ClientNetEvent.C2SDelMail.ToString(), msg);
    }

    public void RequestReadNewMailMsg(int mailId)
    {
        C2SReadNewMailMsg msg = new C2SReadNewMailMsg();
        msg.mail_id = mailId;

        Messenger<C2SReadNewMailMsg>.Invoke(ClientNetEvent.C2SReadNewMailMsg.ToString(), msg);
    }

    public MailInfo GetMailInfo(int id)
    {
        for (int i = 0; i < mailInfoList.Count; i++)
        {
            if (mailInfoList[i].mail_id == id)
            {
                return mailInfoList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on every read.
    /// </summary>
    public List<int> MailIdList
    {
        get
        {
            List<int> list = new List<int>();
            for (int i = 0; i < mailInfoList.Count; i++)
            {
                list.Add(mailInfoList[i].mail_id);
            }
            return list;
        }
    }

    /// <summary>
    /// Rebuilds the list without the given ids and keeps the order of the rest, so no re-sort is
    /// needed; unknown ids are ignored.
    /// </summary>
    void DeleteMail(List<int> deleteIdList)
    {
        List<MailInfo> mailInfoList_ = new List<MailInfo>();
        foreach (MailInfo mailInfo in mailInfoList)
        {
            if (deleteIdList.Contains(mailInfo.mail_id))
            {
                Debug.Log("删除邮件,id:" + mailInfo.mail_id);
                continue;
            }
            else
            {
                mailInfoList_.Add(mailInfo);
            }
        }
        mailInfoList = mailInfoList_;
        SetMailTips();
        Messenger.Invoke(MailBoxChannel.Get("MailListChanged"));
    }

    /// <summary>
    /// Counts mail with is_read 0 for the main-menu mailbox tip.
    /// </summary>
    void SetMailTips()
    {
        int count = 0;
        for (int i = 0; i < mailInfoList.Count; i++)
        {
            if (mailInfoList[i].is_read == 0)
            {
                count++;
            }
        }
        GameAssistManager.SetMainTipsCount(MainModuleType.MailBox, PartType.Mailbox, count);
    }

    bool CheckSameMail(int id)
    {
        for (int i = 0; i < mailInfoList.Count; i++)
        {
            if (mailInfoList[i].mail_id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unread mail (is_read 0) goes first, then the rest, each group sorted newest first. Example:
    /// unread at times 100 and 200 and read at 300 give 200, 100, 300.
    /// </summary>
    void MailListSort()
    {
        List<MailInfo> haveRead = new List<MailInfo>();
        List<MailInfo> notRead = new List<MailInfo>();

        foreach (var mailInfo in mailInfoList)
        {
            if (mailInfo.is_read == 0)
            {
                haveRead.Add(mailInfo);
            }
            else
            {
                notRead.Add(mailInfo);
            }
        }

        // List.Sort is not stable, so mails with equal create_time may swap places between sorts.
        haveRead.Sort(DefineCompare);
        notRead.Sort(DefineCompare);

        haveRead.AddRange(notRead);
        mailInfoList = haveRead;
    }


    /// <summary>
    /// Returns -1 for the later create_time, which gives descending order.
    /// </summary>
    int DefineCompare(MailInfo x, MailInfo y)
    {
        if (x.create_time > y.create_time)
        {
            return -1;
        }
        else if (x.create_time == y.create_time)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
