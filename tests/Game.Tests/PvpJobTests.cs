using System;
using System.IO;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.battle;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The legion war (issue 16) in the launcher's loop against the server stand-in, on the client's
    // own socket (the match is found and the battle ends in the server's own time): a team made in
    // the room panel, its chat, the match, the hero choice (confirming before a choice is refused
    // by the panel), the scene and its end; then the server's rules of teams, rooms and battles.
    public class PvpJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly StringWriter log = new StringWriter();
        readonly JobTown town;

        public PvpJobTests()
        {
            server.Log = log;
            server.Account.Heroes.Add(Heroes.NewHero(server, 1004));
            server.Account.Heroes.Add(Heroes.NewHero(server, 2006));
            server.Account.Pvp.MatchSeconds = 0.5;
            server.Account.Pvp.KillsToWin = 1;
            town = ReconnectJobTests.Enter(server);
            ReconnectJobTests.Reconnected(town, () => log.ToString());
        }

        public void Dispose()
        {
            UnityEngine.Time.timeScale = 1;
            town.Dispose();
            server.Stop();
        }

        void Until(Func<bool> done) => ReconnectJobTests.Until(town, done, () => log.ToString());
        static bool Shown(string path) => ReconnectJobTests.Shown(path);

        [Fact]
        public void FromTheTownATeamMatchesChoosesItsHeroesAndFightsToTheEnd()
        {
            town.Run("click Lobby7", "wait 0.5", "click Btn_Pvp");
            Until(() => Shown("PvpRoomPanel/m_pHeroIntegral"));
            Assert.Equal("Score: 0", JobTown.Label("PvpRoomPanel/m_pHeroIntegral"));
            town.Run("click PvpRoomPanel/m_pbtn_team");
            Until(() => Shown("PvpTeamMatchPanel/Team/Member1/m_pname"));
            Assert.Equal("[FFEBCD]tester", JobTown.Label("PvpTeamMatchPanel/Team/Member1/m_pname"));
            town.Run("type PvpTeamMatchPanel/m_pChatinput hello", "click PvpTeamMatchPanel/m_pBtn_Send");
            Until(() => Shown("PvpTeamMatchPanel/m_pChatParent/m_pChatItem(Clone)#2"));

            town.Run("click PvpTeamMatchPanel/m_pBtn_Ok");
            Until(() => Shown("PvpMatchingpanel/My/Player2/m_pName"));
            Assert.Equal("[b]Robot 1001[/b]", JobTown.Label("PvpMatchingpanel/My/Player2/m_pName"));
            // Confirmed before a choice: the panel refuses it and asks nothing.
            town.Run("click PvpMatchingpanel/m_pbtn_ok", "wait 0.5");
            Assert.DoesNotContain("<- C2SPvpConfirmHero", log.ToString());
            town.Run("click PvpMatchingpanel/m_pHeroGrid/hero_1004", "wait 0.5", "click PvpMatchingpanel/m_pbtn_ok");
            Until(() => Shown("PvpMainPanel/m_pName"));
            Assert.Equal("tester", JobTown.Label("PvpMainPanel/m_pName"));
            // The hero takes the nearest of the others (the normal skill's button) until it falls.
            town.Run("click PvpMainPanel/ui_skill_normal");
            ReconnectJobTests.Until(town, () => Shown("PvpBattleResultPanel/m_pWinOrLoserSprite"), () => log.ToString(), 90);
            Assert.Equal("win_en", Launcher.Commands.Find("PvpBattleResultPanel/m_pWinOrLoserSprite", out string _).GetComponent<UISprite>().spriteName);
            Assert.Equal(("1", "0"), (JobTown.Label("PvpBattleResultPanel/m_pLeftKillTotal"), JobTown.Label("PvpBattleResultPanel/m_pRightKillTotal")));
            Assert.Equal(PvpState.ScoreWin, server.Account.Pvp.Score);
            town.Run("click PvpBattleResultPanel/m_pBtn_Next", "wait 1", "click Lobby7", "wait 0.5", "click Btn_Pvp");
            // The rank now lists the six who fought, the character first.
            Until(() => Shown("PvpRoomPanel/m_pgrid/m_pPvpheroinfo(Clone)#6"));
            Assert.Equal("Score: 20", JobTown.Label("PvpRoomPanel/m_pHeroIntegral"));
            Assert.Equal("tester", JobTown.Label("PvpRoomPanel/m_pgrid/m_pPvpheroinfo(Clone)#1/m_pHeroname"));
            Assert.Empty(town.Refused);
        }
    }
}
