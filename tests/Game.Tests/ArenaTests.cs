using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using ProtoBuf;
using game.module.battle;
using GameServer;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The arena (issue 14): the server stand-in's ladder rules and the client's own check on attacks.
    public class ArenaTests
    {
        static ArenaState NewArena(out Account account, int diamonds = 0)
        {
            account = new Account { Character = new Character { Level = 10, Diamond = diamonds } };
            foreach (int template in new[] { 1004, 1005 })
                account.Heroes.Add(new GameServer.Hero { Id = account.NewId(), TemplateId = template, Level = 10 });
            account.Arena.Join(new Tables(null));
            return account.Arena;
        }

        static C2SArenaStartBattle Challenge(ArenaState arena, int index, params int[] heroes)
        {
            C2SArenaStartBattle req = new C2SArenaStartBattle
            {
                target_rank = arena.RankOf(arena.Enemies[index]),
                robot_id = arena.Enemies[index].RobotId,
                enemy_index = index,
            };
            req.selected_hero.AddRange(heroes);
            return req;
        }

        [Fact]
        public void AWonFightOverARobotAboveSwapsTheRanksALostOneKeepsThem()
        {
            Account account;
            ArenaState arena = NewArena(out account);
            // The Robot table's five robots hold ranks 1-5; the character enters at 6 and is offered three above.
            Assert.Equal(6, arena.RankOf(arena.Self));
            Assert.Equal(3, arena.Enemies.Count);
            Assert.All(arena.Enemies, e => Assert.True(arena.RankOf(e) < 6));

            ArenaContestant loser = arena.Enemies[0];
            int theirRank = arena.RankOf(loser);
            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 0, 1004, 1005), 1000));
            Assert.Equal(6 - theirRank, arena.End(true, 1000));
            Assert.Equal(theirRank, arena.RankOf(arena.Self));
            Assert.Equal(6, arena.RankOf(loser));
            Assert.Equal(theirRank, arena.BestRank);
            Assert.Equal(ArenaState.AttackCount - 1, arena.LeftAttackCount);

            arena.CdEnd = 0;
            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 0, 1004), 2000));
            Assert.Equal(0, arena.End(false, 2000));
            Assert.Equal(theirRank, arena.RankOf(arena.Self));
        }

        [Fact]
        public void AttacksAreRefusedInTheCooldownWithNoneLeftOrWithHeroesNotOwned()
        {
            Account account;
            ArenaState arena = NewArena(out account, diamonds: 120);
            Assert.Equal(RetCode.ARENA_HERO_ID_INVALID, arena.Start(account, Challenge(arena, 0, 1004, 999), 1000));
            C2SArenaStartBattle wrongRank = Challenge(arena, 0, 1004);
            wrongRank.target_rank++;
            Assert.Equal(RetCode.ARENA_PARAM_ERROR, arena.Start(account, wrongRank, 1000));

            Assert.Equal(RetCode.RET_OK, arena.Start(account, Challenge(arena, 1, 1004), 1000));
            arena.End(false, 1000);
            Assert.Equal(RetCode.ARENA_ATTACK_IN_CD, arena.Start(account, Challenge(arena, 0, 1004), 1001));
            // Skipping the cooldown costs 50 diamonds (Others 1280), and only while it runs.
            Assert.Equal(RetCode.RET_OK, arena.ResetCd(account.Character, 50, 1001));
            Assert.Equal(70, account.Character.Diamond);
            Assert.Equal(RetCode.ARENA_NOT_NEED_RESET_CD, arena.ResetCd(account.Character, 50, 1001));

            // Attacks are bought back (100 diamonds, Others 1281) only when none are left.
            Assert.Equal(RetCode.ARENA_NOT_NEED_RESET_ATTACK_COUNT, arena.BuyAttackCount(account.Character, 100));
            arena.LeftAttackCount = 0;
            Assert.Equal(RetCode.ARENA_ATTACK_COUNT_USEUP, arena.Start(account, Challenge(arena, 0, 1004), 1001));
            Assert.Equal(RetCode.DIAMOND_NOT_ENOUGH, arena.BuyAttackCount(account.Character, 100));
            account.Character.Diamond = 100;
            Assert.Equal(RetCode.RET_OK, arena.BuyAttackCount(account.Character, 100));
            Assert.Equal(ArenaState.AttackCount, arena.LeftAttackCount);
        }

        static int ReadVarint(Stream s)
        {
            int value = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = s.ReadByte();
                value |= (b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }

        /// <summary>Sends a request on the game socket and reads frames up to its reply: [size][code][ret_code][body].</summary>
        static T Ask<T>(NetworkStream s, object req, out RetCode ret) where T : class
        {
            MemoryStream body = new MemoryStream();
            Serializer.NonGeneric.Serialize(body, req);
            int code = (int)Enum.Parse(typeof(ClientNetEvent), req.GetType().Name);
            byte[] frame = new byte[10 + body.Length];
            int n = CryptHandler.ComputeSize(code) + (int)body.Length, at = 0;
            CryptHandler.Write(n, frame, ref at);
            CryptHandler.Write(code, frame, ref at);
            body.ToArray().CopyTo(frame, at);
            s.Write(frame, 0, at + (int)body.Length);
            while (true)
            {
                int size = ReadVarint(s);
                byte[] bytes = new byte[size];
                for (int got = 0; got < size; ) got += s.Read(bytes, got, size - got);
                int index = 0;
                int replyCode = CryptHandler.Read(bytes, ref index);
                ret = (RetCode)CryptHandler.Read(bytes, ref index);
                if (replyCode != code + 1) continue;
                return ret != RetCode.RET_OK ? null : Serializer.Deserialize<T>(new MemoryStream(bytes, index, size - index));
            }
        }

        [Fact]
        public void OverTheGameSocketAWinSwapsTheRanksAndItsReplayReadsBack()
        {
            using (Server server = Server.Start(0, 0))
            {
                Account account = server.Account;
                account.Character = new Character { Id = 7, Level = 10, Diamond = 30 };
                account.Heroes.Add(new GameServer.Hero { Id = account.NewId(), TemplateId = 1004, Level = 10 });
                account.InGameSessionId = 42;
                using (TcpClient client = new TcpClient(Server.Address, server.GamePort))
                {
                    NetworkStream s = client.GetStream();
                    RetCode ret;
                    Ask<game.module.question.S2CDownlineReconnect>(s, new game.module.question.C2SDownlineReconnect { in_game_session_id = 42 }, out ret);
                    S2CViewArenaPanel panel = Ask<S2CViewArenaPanel>(s, new C2SViewArenaPanel(), out ret);
                    Assert.Equal(6, panel.current_rank);
                    IOArenaToAttackPlayer enemy = panel.to_attack_player[0];

                    C2SArenaChangeTeam team = new C2SArenaChangeTeam();
                    team.hero_template_id.Add(1005);
                    Ask<S2CArenaChangeTeam>(s, team, out ret);
                    Assert.Equal(RetCode.ARENA_HERO_ID_INVALID, ret);

                    C2SArenaStartBattle start = new C2SArenaStartBattle { target_rank = enemy.rank, robot_id = enemy.robot_id, enemy_index = 0 };
                    start.selected_hero.Add(1004);
                    Assert.NotNull(Ask<S2CArenaStartBattle>(s, start, out ret));
                    S2CArenaEndBattle end = Ask<S2CArenaEndBattle>(s, new C2SArenaEndBattle { is_win = true, bean_attack = new BeanAttack1() }, out ret);
                    Assert.Equal(ArenaState.AttackCount - 1, end.left_attack_count);
                    Assert.True(end.attatck_cd_time > 0);
                    Assert.Equal(enemy.rank, Ask<S2CViewArenaPanel>(s, new C2SViewArenaPanel(), out ret).current_rank);

                    // 30 diamonds are short of the 50 that skipping the cooldown costs.
                    Ask<S2CArenaResetCd>(s, new C2SArenaResetCd(), out ret);
                    Assert.Equal(RetCode.DIAMOND_NOT_ENOUGH, ret);

                    IOArenaRecordItem record = Ask<S2CArenaRecord>(s, new C2SArenaRecord(), out ret).record_item.Single();
                    Assert.Equal(6 - enemy.rank, record.rank_change);
                    S2CArenaBattleReport report = Ask<S2CArenaBattleReport>(s, new C2SArenaBattleReport { battle_report_id = record.battle_report_id }, out ret);
                    ReplayModel replay = new ReplayModel(report.content_data);
                    Assert.True(replay.isWin);
                    Assert.Equal(1004, replay.LeftHeroList.Single().id);
                    Assert.Equal(2, replay.RightHeroList.Count);
                }
            }
        }

        [Fact]
        public void WithNoAttacksLeftAChallengeOnlyShowsATip()
        {
            EngineHost.Reset();
            using (Server server = Server.Start(0, 0))
            {
                NetData.LoginPort = server.LoginPort;
                NetData.GamePort = server.GamePort;
                Launcher.Scene.Build();
                EngineHost.Run(1f);
                Singleton<ArenaCore>.Instance.s2cTime = 0;
                Singleton<ArenaCore>.Instance.left_attack_times = 0;

                // A challenger card as ArenaMainPanel makes it from its ChallengerInfo prefab.
                GameObject card = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Arena/ChallengerInfo"));
                ChallengerGridInfo info = card.GetComponent<ChallengerGridInfo>();
                Assert.True(UICamera.Click(info.Btn_Challenge));
                EngineHost.Run(0.1f);

                UILabel tip = UnityEngine.Object.FindObjectsOfType<UILabel>().FirstOrDefault(l => l.text.Contains("No arena attacks left today"));
                Assert.NotNull(tip);
                Assert.False(UIManager.mInstance.Exist(HudType.SelectHeroPanel));
            }
        }
    }
}
