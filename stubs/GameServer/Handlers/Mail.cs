// Stand-in for the game's server: the mail box, as the main town lists it once the character's
// base info has come.
using System.Linq;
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
        }
    }
}
