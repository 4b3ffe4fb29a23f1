using System;
using GameServer;
using game.module.mail;
using Launcher;
using Xunit;
using static Game.Tests.JobTown;

namespace Game.Tests
{
    // The mailbox (issue 24): the Mail table's mails (mail 1 holds 5 of item 11050011 and 3 of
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
            TownButton(PartType.Mailbox);
        }

        // Open the newest mail, try to delete it with its attachment still there (the client asks
        // first; the player cancels), take the attachment into the bag, delete it, then delete all.
        [Fact]
        public void TheAttachmentOfAMailReachesTheBag()
        {
            Town();
            town.Run("click Lobby" + (int)PartType.Mailbox, "wait 0.5");
            // The rows share one name: the first (unread, newest) is the gift.
            UnityEngine.GameObject row = Commands.Find("Grid_ListContent", out _).transform.GetChild(0).gameObject;
            Assert.Equal("A welcome gift", row.transform.Find("Lab_Title").GetComponent<UILabel>().text);
            UICamera.Click(row);
            town.Run("wait 0.5");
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
    }
}
