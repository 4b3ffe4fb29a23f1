using System;
using System.IO;
using System.Linq;
using game.module.battle;
using GameServer;
using GameServer.Handlers;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The gods' war: from the town's PvP building by clicks, a match begun and cancelled
    // in the launcher's loop against the server stand-in, and the server's rules of the match, the
    // choice of heroes and the invite (Handlers/Craft.cs; Others 1717: level 10); then a match
    // drafted by clicks and its battle fought to its result, and the server's rule of the battle.
    public class GodsWarJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);

        public GodsWarJobTests()
        {
            Account account = server.Account;
            // Level 10 is the lowest a match accepts; the second fact shows level 9 refused with
            // CRAFT_LEVEL_LOW.
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 10 };
            foreach (int hero in new[] { 1001, 1002, 1201, 1202 })
                account.Heroes.Add(new GameServer.Hero { Id = account.NewId(), TemplateId = hero });
            // Together with the four owned heroes, this makes five heroes to draft; the client's
            // FreeWeekHeroList is filled from this list.
            server.CraftWeekFreeHeroes.Add(1004);
        }

        public void Dispose()
        {
            // MatchSeconds is static, so the battle fact's 0.5 seconds would otherwise carry over
            // into later facts.
            Craft.MatchSeconds = 3f;
            server.Stop();
        }

        /// <summary>
        /// Any reply that is not a Failure yields null, so an assert expecting a code fails on a
        /// success.
        /// </summary>
        static RetCode? Refused(object reply) => (reply as Failure)?.RetCode;

        [Fact]
        public void FromTheTownAMatchCancelledReturnsToTheMainPanel()
        {
            using (JobTown town = new JobTown(server, true))
            {
                town.Loopback<C2SCraftViewPanel>(ClientNetEvent.C2SCraftViewPanel);
                town.Loopback<C2SBeginMatch>(ClientNetEvent.C2SBeginMatch);
                town.Loopback<C2SCraftCancelMatch>(ClientNetEvent.C2SCraftCancelMatch);
                Character ch = server.Account.Character;
                NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1 };
                // SecretCore is a singleton that can keep an earlier fact's match type, and the
                // cancel is checked by its return to None.
                Singleton<SecretCore>.Instance.m_pMatchType = MatchType.None;

                // The town's buildings are named "Lobby" followed by their PartType number, so
                // this names the PvP building.
                town.Run("click Lobby" + (int)PartType.Pvp, "wait 0.5", "click Btn_GodsWar", "wait 0.5");
                Assert.Equal(new[] { 1004 }, Singleton<SecretCore>.Instance.FreeWeekHeroList);
                GodsWarMainPanel panel = UIManager.mInstance.GetTarget<GodsWarMainPanel>(HudType.GodsWarMainPanel);
                Assert.True(panel.m_pBtnMatch.gameObject.activeSelf);

                town.Run("click m_pBtnMatch", "wait 0.5");
                // The 0.5 seconds waited are less than the 3-second match delay, so no robot has
                // been found yet.
                Assert.Equal(CraftState.Stage.Matching, server.Account.Craft.Status);
                Assert.True(panel.m_pMatching.activeSelf);
                Assert.False(panel.m_pBtnMatch.gameObject.activeSelf);

                town.Run("click m_pBtnCancelMatch", "wait 0.5");
                Assert.Equal(CraftState.Stage.Idle, server.Account.Craft.Status);
                Assert.Equal(MatchType.None, Singleton<SecretCore>.Instance.m_pMatchType);
                Assert.False(panel.m_pMatching.activeSelf);
                Assert.True(panel.m_pBtnMatch.gameObject.activeSelf);
                Assert.Empty(town.Refused);
            }
        }

        [Fact]
        public void AMatchNeedsTheLevelAndFiveHeroesAndFindsTheNearestRobot()
        {
            server.Account.Character.Level = 9;
            Assert.Equal(RetCode.CRAFT_LEVEL_LOW, Refused(Craft.BeginMatch(server, null)));
            server.Account.Character.Level = 10;
            server.CraftWeekFreeHeroes.Clear();
            // Clearing the free list and dropping one owned hero leaves 1002, 1201 and 1202: three
            // heroes, fewer than five.
            server.Account.Heroes.RemoveAt(0);
            Assert.Equal(RetCode.CRAFT_HERO_COUNT_LOW, Refused(Craft.BeginMatch(server, null)));
            // 3 owned plus 2 free heroes make five, so the match begins; a second begin is refused
            // because the status is already Matching.
            server.CraftWeekFreeHeroes.AddRange(new[] { 1004, 1005 });
            Assert.IsType<S2CBeginMatch>(Craft.BeginMatch(server, null));
            Assert.Equal(RetCode.CRAFT_PLAYER_STATUS_ERROR, Refused(Craft.BeginMatch(server, null)));

            // A cancelled match's robot is not found; the next one's is (Robot 1002, teamlevel 10).
            Assert.IsType<S2CCraftCancelMatch>(Craft.CancelMatch(server));
            // After one cancel the status is Idle, so a second cancel is refused.
            Assert.Equal(RetCode.CRAFT_PLAYER_STATUS_ERROR, Refused(Craft.CancelMatch(server)));
            // A cancelled match's number finds no robot, so Matched returns null.
            Assert.Null(Craft.Matched(server, server.Account.Craft.MatchNumber));
            Craft.BeginMatch(server, null);
            PushCraftMatchPlayer found = Craft.Matched(server, server.Account.Craft.MatchNumber);
            Assert.Equal(new[] { server.Account.Character.Id, 1002 }, found.player_id);
            // Finding the robot moves the match on to the draft.
            Assert.Equal(CraftState.Stage.Selecting, server.Account.Craft.Status);
        }

        // The draft: the character's turns 0, 2, 4 (places 0, 1-2, 3-4), the robot's between them
        // (the Hero table's first heroes not taken that the character cannot pick: 1005 and 1211 first).
        [Fact]
        public void HeroesAreDraftedInTurnsEachOnceThenTheBattleStarts()
        {
            object Pick(int hero, int place) => Craft.SelectHero(server, new C2SCraftSelectHero { hero_id = hero, position_index = place });
            object Confirm(params int[] heroes) { var c = new C2SCraftSelectHeroConfirm(); c.hero_id.AddRange(heroes); return Craft.Confirm(server, c); }
            CraftState craft = server.Account.Craft;

            // No match is under way yet, so no pick is allowed.
            Assert.Equal(RetCode.CRAFT_SELECT_HERO_NOT_ALLOW, Refused(Pick(1001, 0)));
            Craft.BeginMatch(server, null);
            Craft.Matched(server, craft.MatchNumber);
            // 1005 is neither owned nor free this week (the free list holds only 1004).
            Assert.Equal(RetCode.CRAFT_HERO_NOT_EXIST, Refused(Pick(1005, 0)));
            // Turn 0 owns place 0 only, so place 1 is refused.
            Assert.Equal(RetCode.CRAFT_SELECT_HERO_INVALID, Refused(Pick(1001, 1)));
            Assert.Equal(RetCode.CRAFT_SELECT_HERO_NONE, Refused(Confirm()));
            Assert.IsType<S2CCraftSelectHero>(Pick(1001, 0));
            // The confirm must name the heroes picked in this turn, and 1002 was not one of them.
            Assert.Equal(RetCode.CRAFT_SELECT_HERO_INVALID, Refused(Confirm(1002)));
            Assert.IsType<S2CCraftSelectHeroConfirm>(Confirm(1001));
            // Confirming turn 0 lets the robot take its turn 1 with two heroes, which hands turn 2
            // back to the character.
            Assert.Equal(new[] { 1005, 1211 }, craft.Robots);
            Assert.Equal(2, craft.Turn);
            // 1001 was already taken in turn 0.
            Assert.Equal(RetCode.CRAFT_SELECT_HERO_INVALID, Refused(Pick(1001, 1)));
            Pick(1201, 1);
            Pick(1202, 2);
            Confirm(1201, 1202);
            Assert.Equal(RetCode.CRAFT_HERO_NOT_EXIST, Refused(Pick(3001, 3)));
            // Adding 3001 and 3002 to the free list makes them pickable without owning them.
            server.CraftWeekFreeHeroes.AddRange(new[] { 3001, 3002 });
            Pick(3001, 3);
            Pick(3002, 4);
            Assert.IsType<S2CCraftSelectHeroConfirm>(Confirm(3001, 3002));
            Assert.Equal(CraftState.Stage.Confirmed, craft.Status);
            Assert.Equal(new[] { 1001, 1201, 1202, 3001, 3002 }, craft.Mine);
            // The robot's turn 3 added 1212, 1901 and 1902, giving five heroes to each side.
            Assert.Equal(new[] { 1005, 1211, 1212, 1901, 1902 }, craft.Robots);
            // Once the draft is Confirmed, any further confirm is refused.
            Assert.Equal(RetCode.CRAFT_SELECT_HERO_FINISH, Refused(Confirm(3001, 3002)));

            // An invite goes to a friend only.
            Assert.Equal(RetCode.CRAFT_PLAYER_NOT_EXIST, Refused(Craft.Invite(server, new C2SCraftInvite { target_player_id = 1002 })));
            // Befriending 1002 makes it a valid invite target, which before this was refused as
            // CRAFT_PLAYER_NOT_EXIST.
            server.Account.Friends.Befriend(1002);
            Assert.IsType<S2CCraftInvite>(Craft.Invite(server, new C2SCraftInvite { target_player_id = 1002 }));
        }

        // On the client's own socket (the robot is found in the server's own time): the draft by
        // clicks (a hero, the next slot, the turn's confirm), then the battle over frames to its
        // result. The character's heroes (level 30) beat the robot's; each hero's HP on the client
        // is the server's.
        [Fact]
        public void FromTheTownADraftedMatchIsFoughtToItsResult()
        {
            // The log collects the server's traffic, which Until shows when it times out and the
            // last assert searches for refusals.
            ServerLog log = new ServerLog();
            server.Log = log;
            foreach (GameServer.Hero hero in server.Account.Heroes)
                (hero.Level, hero.EvolutionGrade) = (30, 1);
            // A shorter delay means the server finds the robot sooner in its own time.
            Craft.MatchSeconds = 0.5f;
            using (JobTown town = ReconnectJobTests.Enter(server))
            {
                // The level is set on both sides after entering, to the level 10 a match needs.
                server.Account.Character.Level = NetData.mPlayerData.mLevel = 10;
                ReconnectJobTests.Reconnected(town, () => log.ToString());
                void Until(Func<bool> done, float seconds = 30) => ReconnectJobTests.Until(town, done, () => log.ToString(), seconds);
                string hero = "GodsWarChoseHeroPanel/m_pCenterGrid/m_pHeroinfo(Clone)#", slot = "GodsWarChoseHeroPanel/m_pLeftGrid/choseheroitem(Clone)#";
                // A slot's level label fills only when the server's answer to the pick has reached
                // the client, so the wait follows the round trip.
                void Pick(int n, int place) { town.Run("click " + hero + n); Until(() => JobTown.Label(slot + (place + 1) + "/m_pLevel") != ""); }
                void Confirm(Func<bool> next) { town.Run("click GodsWarChoseHeroPanel/m_pBtnOk"); Until(next); }
                // A slot that shows "Not chosen" is open, which means the next turn has begun.
                Func<bool> Open(int n) => () => JobTown.Label(slot + n + "/m_pName") == "Not chosen";

                town.Run("click Lobby" + (int)PartType.Pvp, "wait 0.5", "click Btn_GodsWar");
                Until(() => ReconnectJobTests.Shown("GodsWarMainPanel/m_pBtnMatch"));
                town.Run("click GodsWarMainPanel/m_pBtnMatch");
                Until(() => ReconnectJobTests.Shown("GodsWarChoseHeroPanel/m_pCenterGrid"));
                Pick(1, 0);
                Confirm(Open(2));
                Pick(2, 1);
                // The second pick of a turn needs its slot chosen first, because the pick before
                // it filled the slot that was open.
                town.Run("click " + slot + 3);
                Pick(3, 2);
                Confirm(Open(4));
                Pick(4, 3);
                town.Run("click " + slot + 5);
                Pick(5, 4);
                // The last confirm finishes the draft, and the server then creates the battle.
                Confirm(() => server.Account.Craft.Battle != null);
                CraftBattle battle = server.Account.Craft.Battle;
                // The battle plays out over frames, so the wait is allowed 200 seconds.
                Until(() => ReconnectJobTests.Shown("GodsWarBattleResultPanel/m_pWinorLoser"), 200);
                Assert.Equal("win_en", Launcher.Commands.Find("GodsWarBattleResultPanel/m_pWinorLoser", out string _).GetComponent<UISprite>().spriteName);
                Assert.Equal("tester", JobTown.Label("GodsWarBattleResultPanel/m_pName"));
                Assert.All(battle.Fighters, f => Assert.Equal(f.Hp, CraftManager.Instance.heroDataMap.Get(f.Uuid).myHp));
                Assert.True(battle.Fighters.Where(f => f.PlayerId == 1002).All(f => f.Dead));
                Assert.True(server.Account.Craft.Records.Single().is_iwn);

                town.Run("click GodsWarBattleResultPanel/m_pBtnNext", "wait 1");
                Assert.Equal(CraftState.Stage.Idle, server.Account.Craft.Status);
                // Any refused battle message would log a Craft-named or 36xxx message next to a
                // ret_code.
                Assert.DoesNotMatch(@"(Craft\w*|36\d{3}) ret_code", log.ToString()); // no battle message refused
            }
        }

        // The battle's rule on the server's state: the heroes in the client's order (longest reach
        // first), a hit kept to the HP left and answered by the robot's hero struck (attack less
        // armor), the battle lost when the character's heroes have all fallen.
        [Fact]
        public void TheRobotsHeroesAnswerEachHitAndTheBattleEndsWhenASideHasFallen()
        {
            CraftState craft = server.Account.Craft;
            (craft.Status, craft.Opponent) = (CraftState.Stage.Confirmed, 1002);
            craft.Mine.AddRange(new[] { 1001, 1002, 1201, 1202, 1004 });
            craft.Robots.AddRange(new[] { 1005, 1211, 1212, 1901, 1902 });
            C2SCraftReady ready = new C2SCraftReady();
            // The character's heroes get uuids 1 to 5, each with 100 HP.
            for (int uuid = 1; uuid <= 5; uuid++)
                ready.hero_info.Add(new BeanCraftHeroInit { hero_id = uuid, init_hp = 100 });
            Assert.Same(Server.Ack, CraftBattle.Ready(server, ready));
            Assert.Equal(RetCode.CRAFT_PLAYER_STATUS_ERROR, Refused(CraftBattle.Ready(server, ready)));
            CraftBattle battle = craft.Battle;
            // The character's heroes come first, ordered by longest reach, and the robot's five
            // follow, so index 5 is uuid 6, robot hero 1212.
            Assert.Equal(new[] { 1002, 1202, 1004, 1001, 1201, 1212, 1005, 1211, 1901, 1902 }, battle.Fighters.Select(f => f.Hero));
            // 480 HP for 1212: a base of 300 plus 20 for each of the nine levels past the first.
            Assert.Equal(300 + 9 * 20, battle.Fighters[5].Hp); // OrcHero 1212 at the robot's level 10
            object Hit(int from, int to, int val) => CraftBattle.PropChange(server, new C2SCraftPropChange { cast_hero_id = from, target_hero_id = to, val = val, prop_type = PVP_PROPERTIES.PVP_PROP_HP });

            Hit(1, 6, -100);
            // 480 - 100 = 380; the struck hero answers attacker uuid 1 with 40 attack less 5
            // armor, so 100 - 35 = 65.
            Assert.Equal((380, 100 - (40 - 5)), (battle.Fighters[5].Hp, battle.Fighters[0].Hp));
            Hit(2, 6, -1000);
            // The 1000 damage is capped at the 480 HP left, and a fallen hero does not answer, so
            // uuid 2 keeps 100.
            Assert.Equal((0, 100), (battle.Fighters[5].Hp, battle.Fighters[1].Hp));
            for (int uuid = 1; uuid <= 5; uuid++)
                Hit(uuid, 7, -1); // 1005 answers with 200 less armor
            // Each answer from 1005 is at least the HP its attacker has left (100, or 65 for uuid
            // 1), so all five fall and the battle is lost.
            Assert.True(battle.Finished);
            Assert.Equal(CraftState.Stage.Idle, craft.Status);
            Assert.False(craft.Records.Single().is_iwn);
            // What comes after the end changes nothing.
            Assert.Same(Server.Ack, Hit(1, 7, -1));
            // 3180 HP at level 10, less the five 1-point hits; the sixth hit came after the end
            // and was ignored.
            Assert.Equal(3000 + 9 * 20 - 5, battle.Fighters[6].Hp);
        }
    }
}
