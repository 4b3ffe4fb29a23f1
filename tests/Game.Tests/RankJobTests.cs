using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The ranks job in the launcher's loop against the server stand-in: the town's rank button
    // asks for the level ranking (the character and the Robot table's robots, teamlevel 11 to 7),
    // the tabs for the others; a row's tap asks for the player's detail.
    public class RankJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public RankJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 9 };
            account.Heroes.Add(new Hero { Id = account.NewId(), TemplateId = 1005, EvolutionGrade = 2 });
            town = new JobTown(server, true);
            town.Loopback<C2SRank>(ClientNetEvent.C2SRank);
            town.Loopback<C2SPlayerDetail>(ClientNetEvent.C2SPlayerDetail);
            Character ch = account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1 };
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        static string[] Listed()
        {
            return RankLevelPanel._ioRankPlayerList.Select(p => p.name).ToArray();
        }

        /// <summary>Taps the n-th row shown (from 1), as a player asks for its player's detail.</summary>
        void TapRow(int n)
        {
            town.Run("click m_scrollView/itemPrefab#" + n + "/HeroCountBgBtn", "wait 0.3");
        }

        [Fact]
        public void TheRankingsListTheServersOrderWithThePlayersOwnPlace()
        {
            town.Run("click Lobby" + (int)PartType.Rank, "wait 0.5");
            // Level 9: after the robots of teamlevel 11, 10 and 9 (the tie keeps the robot first).
            Assert.Equal(new[] { "Robot 1001", "Robot 1002", "Robot 1003", "tester", "Robot 1004", "Robot 1005" }, Listed());
            Assert.Equal("4", JobTown.Label("RankLevelPanel/Lbl_MyselfRanking"));
            Assert.Equal("tester", JobTown.Label("RankLevelPanel/Lbl_MyselfName"));

            // The arena tab: the ladder, the character entered below the robots.
            town.Run("click RankingPanel(Clone)/Btn_Arena", "wait 0.5");
            Assert.Equal(IORankType.RANK_ARENA_POSITION, RankLevelPanel.RANKTYPE);
            Assert.Equal("tester", Listed().Last());
            Assert.Equal("6", JobTown.Label("RankLevelPanel/Lbl_MyselfRanking"));

            // The hero tab: only the character owns heroes.
            town.Run("click RankingPanel(Clone)/Btn_Hero", "wait 0.5");
            Assert.Equal(new[] { "tester" }, Listed());
            Assert.Equal("1", JobTown.Label("RankLevelPanel/Lbl_MyselfRanking"));

            // The player's own row opens the hero detail with the heroes.
            TapRow(1);
            Assert.Equal("tester", JobTown.Label("detailHeroPanel/Lbl_PlayerName"));
            Assert.Equal(1005, Singleton<RankCore>.Instance.curPlayerDetail.hero_all.Single().template_id);
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void ARobotHasNoDetailAndPagesEndWithTheRanking()
        {
            // A robot's row in the level ranking asks for a detail that no player has.
            town.Run("click Lobby" + (int)PartType.Rank, "wait 0.5");
            TapRow(1);
            Assert.Equal(new[] { RetCode.RANK_PLAYER_NOT_EXIST }, town.Refused);
            Assert.Null(Launcher.Commands.Find("detailPanel", out string _));

            // Six ranked fit in page 0; page 1 is past the end.
            Assert.Equal(4, ((S2CRank)Rank.Ranking(server, new C2SRank { rank_type = IORankType.RANK_PLAYER_LEVEL })).my_rank);
            Assert.Equal(RetCode.RANK_REACH_MAX_PAGE, ((Failure)Rank.Ranking(server, new C2SRank { rank_type = IORankType.RANK_PLAYER_LEVEL, page = 1 })).RetCode);
            // No battle force is known for the character: it stands out of that ranking.
            Assert.Equal(0, ((S2CRank)Rank.Ranking(server, new C2SRank { rank_type = IORankType.RANK_BATTLE_FORCE })).my_rank);
        }
    }
}
