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
    // The legion war in the launcher's loop against the server stand-in, on the client's
    // own socket (the match is found in the server's own time): a team made in the room panel, its
    // chat, a friend invited, the match, the hero choice (confirming before a choice is refused by
    // the panel), the scene to its end (one kill wins here) and the rank; then the server's rules.
    public class PvpJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly ServerLog log = new ServerLog();
        readonly JobTown town;

        public PvpJobTests()
        {
            server.Log = log;
            server.Account.Heroes.Add(Heroes.NewHero(server, 1004));
            server.Account.Heroes.Add(Heroes.NewHero(server, 2006));
            server.Account.Friends.Befriend(1002);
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
            // A friend invited from an empty slot joins at once.
            town.Run("click PvpTeamMatchPanel/Team/Member2/m_pAddFriend");
            Until(() => Shown("PvpAddFriendPanel/m_pGrid/pvpaddFrienditem(Clone)/m_pInvite"));
            town.Run("click PvpAddFriendPanel/m_pGrid/pvpaddFrienditem(Clone)/m_pInvite");
            Until(() => JobTown.Label("PvpTeamMatchPanel/Team/Member2/m_pname") == "[FFEBCD]Robot 1002");

            town.Run("click PvpTeamMatchPanel/m_pBtn_Ok");
            Until(() => Shown("PvpMatchingpanel/My/Player2/m_pName"));
            Assert.Equal("[b]Robot 1002[/b]", JobTown.Label("PvpMatchingpanel/My/Player2/m_pName"));
            // Confirmed before a choice: the panel refuses it and asks nothing.
            town.Run("click PvpMatchingpanel/m_pbtn_ok", "wait 0.5");
            Assert.DoesNotContain("<- C2SPvpConfirmHero", log.ToString());
            town.Run("click PvpMatchingpanel/m_pHeroGrid/hero_2006", "wait 0.5", "click PvpMatchingpanel/m_pbtn_ok");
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

    // The server stand-in's rules of the legion war, on its state alone.
    public class PvpRulesTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly PvpState pvp;

        public PvpRulesTests()
        {
            server.Account.Character = new Character { Id = server.Account.NewId(), Name = "tester" };
            pvp = server.Account.Pvp;
            pvp.MatchSeconds = pvp.BattleSeconds = 1000; // the server's own time does not come here
        }

        public void Dispose() => server.Stop();

        static RetCode Code(object reply) => reply is Failure f ? f.RetCode : RetCode.RET_OK;

        [Fact]
        public void ATeamIsOnesOwnOrARobotsAndItsLeaderInvitesFriendsKicksAndDismisses()
        {
            foreach (int friend in new[] { 1001, 1002, 1003 })
                server.Account.Friends.Befriend(friend);
            Assert.Equal(10001, ((S2CCreatePvpTeam)pvp.Create(server)).team_id);
            Assert.Equal(RetCode.PVP_PLAYER_STATE_ERROR, Code(pvp.Create(server)));
            Assert.Equal(RetCode.PVP_TEAM_INVITE_NOT_EXIST, Code(pvp.Invite(server, new C2SPVPTeamInviteFriend { target_player_id = 1004 }))); // no friend
            Assert.Equal(RetCode.RET_OK, Code(pvp.Invite(server, new C2SPVPTeamInviteFriend { target_player_id = 1001 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Invite(server, new C2SPVPTeamInviteFriend { target_player_id = 1002 })));
            Assert.Equal(RetCode.PVP_TEAM_MEMBER_MAX, Code(pvp.Invite(server, new C2SPVPTeamInviteFriend { target_player_id = 1003 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Kick(server, new C2SPvpTeamKick { player_id = 1001 })));
            Assert.Equal(RetCode.PVP_KICK_TARGET_NOT_EXIST, Code(pvp.Kick(server, new C2SPvpTeamKick { player_id = 1001 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Dismiss(server)));
            Assert.Equal(RetCode.PVP_TEAM_NOT_IN, Code(pvp.Leave(server)));

            // A robot's open team has the robot's id, and the one who joins leads it.
            Assert.Equal(RetCode.PVP_TEAM_NOT_EXIST, Code(pvp.Join(server, new C2SJoinPvpTeam { team_id = 42 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Join(server, new C2SJoinPvpTeam { team_id = 1003 })));
            Assert.Equal(RetCode.PVP_PLAYER_STATE_ERROR, Code(pvp.Join(server, new C2SJoinPvpTeam { team_id = 1004 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Kick(server, new C2SPvpTeamKick { player_id = 1003 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Leave(server)));
            Assert.Null(pvp.Team);
        }

        [Fact]
        public void AMatchNeedsTheLevelAndAHeroAndTheBattleStartsWhenTheChoiceIsConfirmed()
        {
            server.Account.Character.Level = 0; // below Others 1715
            Assert.Equal(RetCode.PVP_LEVEL_LOW, Code(pvp.Match(server, null, new C2SPvpMatch { type = 1 })));
            server.Account.Character.Level = 1;
            Assert.Equal(RetCode.PVP_HERO_NOT_EXIST, Code(pvp.Match(server, null, new C2SPvpMatch { type = 1 })));
            server.Account.Heroes.Add(Heroes.NewHero(server, 1004));
            Assert.Equal(RetCode.PVP_PLAYER_STATE_ERROR, Code(pvp.Cancel(server)));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Match(server, null, new C2SPvpMatch { type = 1 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Cancel(server)));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Match(server, null, new C2SPvpMatch { type = 1 })));
            pvp.EnterRoom(server); // the match found

            // One side the character and two robots, the other three robots, none with a hero the character owns.
            Assert.Equal(new[] { 3, 3 }, pvp.Sides.Select(s => s.Count).ToArray());
            Assert.DoesNotContain(pvp.Sides[0], p => p.Hero == 1004);
            Assert.Equal(RetCode.PVP_ROOM_HERO_NOT_EXIST, Code(pvp.Confirm(server)));
            Assert.Equal(RetCode.PVP_ROOM_HERO_NOT_EXIST, Code(pvp.Select(server, new C2SPvpSelectHero { hero_id = 2006 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Select(server, new C2SPvpSelectHero { hero_id = 1004 })));
            Assert.Equal(RetCode.RET_OK, Code(pvp.Confirm(server)));
            Assert.True(pvp.InBattle);

            // In the scene: the character's hits take a robot's HP, no further than to its death.
            pvp.Ready(server, null, new C2SReadyStart { init_hp = 3000, init_sp = 0, init_speed_up = 1 });
            PvpPlayer robot = pvp.Sides[1][0];
            Assert.Equal(server.Tables.Int("OrcHero", robot.Hero, "hp"), robot.Hp);
            Assert.Equal(RetCode.PVP_PLAYER_STATUS_ERROR, Code(pvp.Reborn(server)));
            pvp.KillsToWin = 1;
            pvp.PropChange(server, null, new C2SPvpPropChange { target_player_id = robot.Id, val = -robot.Hp - 500, prop_type = PVP_PROPERTIES.PVP_PROP_HP, cast_player_id = server.Account.Character.Id });
            Assert.False(pvp.InBattle);
            Assert.Equal(PvpState.ScoreWin, pvp.Score);
            Assert.Equal(RetCode.PVP_ROOM_NOT_EXIST, Code(pvp.Select(server, new C2SPvpSelectHero { hero_id = 1004 })));
        }
    }
}
