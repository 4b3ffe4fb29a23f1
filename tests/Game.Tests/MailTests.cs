using System;
using GameServer;
using game.module.mail;
using Xunit;
using static Game.Tests.JobTown;

namespace Game.Tests
{
    // The mailbox: the Mail table's mails (mail 1 holds 5 of item 11050011 and 3 of
    // 11040001, mail 2 nothing), read, their attachment taken into the bag, deleted; with MailBoxNet's
    // requests on a game socket to the server stand-in.
    public class MailTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        JobTown town;
        GameServer.Mail gift, guide;

        public MailTests()
        {
            server.Account.Character = new Character { Id = 1, Name = "Tester" };
            guide = GameServer.Handlers.Mail.FromTable(server.Account, server.Tables.Row("Mail", 2), 1000);
            gift = GameServer.Handlers.Mail.FromTable(server.Account, server.Tables.Row("Mail", 1), 2000);
            server.Account.Mails.Add(guide);
            server.Account.Mails.Add(gift);
        }

        public void Dispose()
        {
            town?.Dispose();
            server.Dispose();
        }

        void Town()
        {
            town = new JobTown(server, true);
            NetData.mPlayerData = new PlayerData { mLevel = 1 };
            town.Loopback<C2SListMail>(ClientNetEvent.C2SListMail);
            town.Loopback<C2SReadNewMailMsg>(ClientNetEvent.C2SReadNewMailMsg);
            town.Loopback<C2SGetAttach>(ClientNetEvent.C2SGetAttach);
            town.Loopback<C2SDelMail>(ClientNetEvent.C2SDelMail);
            // As MainNet does on the server's mail notice (S2CMainNewMsg, module 1).
            Singleton<MailBoxCore>.Instance.RequestListMail();
        }

        // Open the newest mail, try to delete it with its attachment still there (the client asks
        // first; the player cancels), take the attachment into the bag, delete it, then delete all.
        [Fact]
        public void TheAttachmentOfAMailReachesTheBag()
        {
            Town();
            town.Run("click Lobby" + (int)PartType.Mailbox, "wait 0.5");
            // The newest first: the gift.
            Assert.Equal("A welcome gift", Label("Grid_ListContent/ModeMailBoxItem#1/Lab_Title"));
            town.Run("click Grid_ListContent/ModeMailBoxItem#1", "wait 0.5");
            Assert.Equal("Welcome. Take these items for the road.", Label("mailInfoContent/Lab_Content"));
            Assert.True(gift.IsRead);

            town.Run("click mailInfoContent/Btn_Detele", "wait 0.3", "click AlertPanel/Btn_Cancel", "wait 0.3");
            Assert.Equal(2, server.Account.Mails.Count);

            town.Run("click mailInfoContent/Btn_Attach", "wait 0.5");
            Assert.Equal(5, NetData.mPlayerData.itemMap[11050011].count);
            Assert.Equal(3, NetData.mPlayerData.itemMap[11040001].count);
            Assert.Empty(gift.Attach);

            town.Run("click mailInfoContent/Btn_Detele", "wait 0.5");
            Assert.Equal(new[] { guide }, server.Account.Mails);
            town.Run("click mailListContent/Btn_DeleteAll", "wait 0.3", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Empty(server.Account.Mails);
            Assert.Empty(Singleton<MailBoxCore>.Instance.mailInfoList);
        }

        // The server's rules: an attachment gives its items once; a mail the box lacks is neither
        // read, taken nor deleted (and one such id keeps the others of its request).
        [Fact]
        public void AnAttachmentIsTakenOnceAndUnknownMailsAreRefused()
        {
            Town();
            town.Ask(ClientNetEvent.C2SGetAttach, new C2SGetAttach { mail_id = gift.Id });
            town.Ask(ClientNetEvent.C2SGetAttach, new C2SGetAttach { mail_id = gift.Id });
            Assert.Equal(5, server.Account.Items.Find(i => i.TemplateId == 11050011).Count);
            Assert.Equal(2, server.Account.Items.Count);

            town.Ask(ClientNetEvent.C2SReadNewMailMsg, new C2SReadNewMailMsg { mail_id = 999 });
            C2SDelMail del = new C2SDelMail();
            del.mail_id.AddRange(new[] { guide.Id, 999 });
            town.Ask(ClientNetEvent.C2SDelMail, del);
            town.Run("wait 0.1");   // the replies reach the client (none is left queued for a later test)
            Assert.Equal(2, server.Account.Mails.Count);
            Assert.False(guide.IsRead);
        }
    }
}
