using System;
using System.Linq;
using game.module.battle;
using game.module.question;
using GameServer;
using Xunit;

namespace Game.Tests
{
    // The gods' war's records: from the town by clicks, the records button shows the
    // character's finished battles (CraftState.Records) newest on top, or the no-record label; a
    // friend's battle may be fought again (Invite's rules), a stranger robot's may not.
    public class GodsWarRecordTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);

        public void Dispose() => server.Stop();

        /// <summary>
        /// Builds a finished battle with two sides, the character and the given robot, each at
        /// level 10 and each holding the same heroes.
        /// </summary>
        BeanCraftRecordItem Record(int robot, bool won, params int[] heroes)
        {
            BeanCraftRecordItem record = new BeanCraftRecordItem { is_iwn = won, battle_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            foreach (int id in new[] { server.Account.Character.Id, robot })
                record.record_side.Add(new BeanCraftRecordSide { player_id = id, name = id == robot ? "Robot " + robot : "tester", level = 10 });
            record.record_side.ForEach(s => s.heros.AddRange(heroes.Select(h => new IOHeroSimpleInfo { template_id = h, level = 10 })));
            return record;
        }

        [Fact]
        public void TheRecordsButtonShowsTheBattlesNewestFirstOrNone()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 10 };
            using (JobTown town = new JobTown(server, true))
            {
                town.Loopback<C2SCraftViewPanel>(ClientNetEvent.C2SCraftViewPanel);
                town.Loopback<C2SCraftRecord>(ClientNetEvent.C2SCraftRecord);
                town.Loopback<C2SCraftInvite>(ClientNetEvent.C2SCraftInvite);
                NetData.mPlayerData = new PlayerData { mID = account.Character.Id, mName = "tester", mLevel = 10, mGuildID = -1 };
                town.Run("click Lobby" + (int)PartType.Pvp, "wait 0.5", "click Btn_GodsWar", "wait 0.5", "click m_pBtnRecord", "wait 0.5");
                GodsWarRecordPanel panel = UnityEngine.Object.FindObjectOfType<GodsWarRecordPanel>();
                // With no records, only the no-record label shows and the grid holds no rows.
                Assert.True(panel.m_pNoRecord.gameObject.activeSelf);
                Assert.Empty(panel.m_pGrid.GetComponentsInChildren<GodsWarRecordItem>());

                account.Friends.Befriend(1002);
                account.Craft.Records.Add(Record(1001, false, 1001));
                account.Craft.Records.Add(Record(1002, true, 1001, 1002));
                // The panel reads the records again when it is reopened, so closing and reopening
                // shows the two added ones.
                town.Run("click m_pClose", "wait 0.5", "click m_pBtnRecord", "wait 0.5");
                Assert.False(panel.m_pNoRecord.gameObject.activeSelf);
                GodsWarRecordItem[] rows = panel.m_pGrid.GetComponentsInChildren<GodsWarRecordItem>();
                // 1002's record was added last, so it is shown on top.
                Assert.Equal(new[] { "Robot 1002", "Robot 1001" }, rows.Select(r => r.m_pRightName.text));
                Assert.Equal(new[] { "win icon", "lose icon" }, rows.Select(r => r.m_pWinorLoser.spriteName));
                Assert.Equal(2, rows[0].m_pLeftGrid.GetComponentsInChildren<GodsWarBattleResultHeroItem>().Length);
                // Revenge is enabled only for friend 1002; robot 1001 is a stranger.
                Assert.Equal(new[] { true, false }, rows.Select(r => r.m_pRevengeObj.enabled));
                town.Run("click m_pGrid/recorditem(Clone)#1/m_pRevengeObj", "wait 0.3");
                Assert.Equal("Invite Robot 1002 to fight again?", JobTown.Label("AlertPanel/Lab_Msg"));
                town.Run("click AlertPanel/Btn_Ok", "wait 1");
                // Once the invite has been sent, that row's revenge button is disabled.
                Assert.False(rows[0].m_pRevengeObj.enabled);
                Assert.Empty(town.Refused);
            }
        }
    }
}
