// Stand-in for the game's server: the mail box, as the main town lists it once the character's
// base info has come; reading a mail, taking its attachment and deleting mails.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.mail;

namespace GameServer.Handlers
{
    public static class Mail
    {
        public static void Register(Server server)
        {
            Account account = server.Account;

            // The client sends the ids it already holds; only the other mails are listed.
            server.On<C2SListMail>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                S2CListMail reply = new S2CListMail();
                foreach (GameServer.Mail mail in account.Mails.Where(m => !req.mail_id.Contains(m.Id)))
                {
                    MailInfo info = new MailInfo
                    {
                        mail_id = mail.Id,
                        template_id = mail.TemplateId,
                        mail_type = mail.Type,
                        title = mail.Title,
                        content = mail.Content,
                        send_name = mail.SendName,
                        create_time = mail.CreateTime,
                        is_read = mail.IsRead ? 1 : 0,
                    };
                    foreach (Item item in mail.Attach)
                        info.attach.Add(new MailAttach { itemId = item.TemplateId, cnt = item.Count });
                    reply.mailInfoList.Add(info);
                }
                return reply;
            });

            server.On<C2SReadNewMailMsg>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                GameServer.Mail mail = account.Mails.FirstOrDefault(m => m.Id == req.mail_id);
                if (mail == null)
                    return new Failure(RetCode.MAIL_PARAM_ERROR);
                mail.IsRead = true;
                return new S2CReadNewMailMsg { mail_id = mail.Id };
            });

            // The attached items go to the bag (each stack's new count pushed); a mail whose
            // attachment is taken already has nothing left to give.
            server.On<C2SGetAttach>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                GameServer.Mail mail = account.Mails.FirstOrDefault(m => m.Id == req.mail_id);
                if (mail == null)
                    return new Failure(RetCode.MAIL_PARAM_ERROR);
                if (mail.Attach.Count == 0)
                    return new Failure(RetCode.MAIL_GET_ATTACH_FAIL);
                foreach (Item item in mail.Attach)
                    Heroes.Give(server, item.TemplateId, item.Count);
                mail.Attach.Clear();
                mail.IsRead = true;
                return new S2CGetAttach { mail_id = mail.Id };
            });

            // Mails with attachments go too: the client asks the player first.
            server.On<C2SDelMail>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                if (req.mail_id.Count == 0 || req.mail_id.Any(id => !account.Mails.Any(m => m.Id == id)))
                    return new Failure(RetCode.MAIL_PARAM_ERROR);
                account.Mails.RemoveAll(m => req.mail_id.Contains(m.Id));
                S2CDelMail reply = new S2CDelMail();
                reply.mail_id.AddRange(req.mail_id.Distinct());
                return reply;
            });
        }

        /// <summary>
        /// A mail of a Mail table row (mail_type 1: the client shows the row's texts), with the
        /// row's mail_item ("template|count-template|count") attached.
        /// </summary>
        public static GameServer.Mail FromTable(Account account, JObject row, long now)
        {
            GameServer.Mail mail = new GameServer.Mail { Id = account.NewId(), TemplateId = (int)row["id"], Type = 1, CreateTime = now };
            foreach (string entry in ((string)row["mail_item"] ?? string.Empty).Split('-', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split('|');
                mail.Attach.Add(new Item { TemplateId = int.Parse(parts[0]), Count = int.Parse(parts[1]) });
            }
            return mail;
        }
    }
}
