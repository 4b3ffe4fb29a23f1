using System;
using System.IO;
using System.Net.Sockets;
using game.module.battle;
using game.module.question;
using GameServer;
using lion.netty4.proto;
using ProtoBuf;
using Xunit;

namespace Game.Tests
{
    using StageType = game.module.battle.StageType;

    // Stages on the server stand-in: start, end, sweep, star boxes and the elite reset, by the rows
    // of Stage.json, Map.json and their kin (stage 10101: 6 stamina, 100 gold, first clear 2001x2 2002x3).
    public class StageTests : IDisposable
    {
        /// <summary>
        /// Both ports are passed as zero, so the socket connects to the port read back from
        /// server.GamePort.
        /// </summary>
        readonly Server server = Server.Start(0, 0);
        readonly TcpClient socket = new TcpClient();
        readonly NetworkStream stream;

        public StageTests()
        {
            Account account = server.Account;
            // Must match the session_id the constructor sends in C2SEnterGame.
            account.SessionId = 7;
            // The tests count from 40 stamina and 30 diamonds: two plays of a 6-stamina stage
            // leave 28, and a 20-diamond reset leaves 10.
            account.Character = new Character { Id = 1, Name = "tester", Strength = 40, StrengthTime = Stamina.Now(), Diamond = 30 };
            // A stage's selected heroes are these template ids; the instance ids 11 and 12 are
            // refused, as the second test shows.
            account.Heroes.Add(new Hero { Id = 11, TemplateId = 1001, EvolutionGrade = 1 });
            account.Heroes.Add(new Hero { Id = 12, TemplateId = 1002, EvolutionGrade = 1 });
            socket.Connect(Server.Address, server.GamePort);
            stream = socket.GetStream();
            // Ask blocks until the enter reply arrives, so the session is in place before any
            // stage request.
            Ask<S2CEnterGame>(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 });
        }

        public void Dispose()
        {
            socket.Close();
            server.Stop();
        }

        /// <summary>Sends a request as NetWorkManager frames it and reads up to its reply (skipping pushes).</summary>
        (T reply, RetCode ret) Ask<T>(ClientNetEvent code, object request) where T : class
        {
            MemoryStream body = new MemoryStream();
            Serializer.NonGeneric.Serialize(body, request);
            // Room for the body plus two varints of at most five bytes each; only index plus the
            // body length is sent.
            byte[] frame = new byte[body.Length + 10];
            int index = 0;
            // The length prefix counts the code's varint and the body but not itself: a 20-byte
            // body with a one-byte code gives 21.
            CryptHandler.Write((int)body.Length + CryptHandler.ComputeSize((int)code), frame, ref index);
            CryptHandler.Write((int)code, frame, ref index);
            body.ToArray().CopyTo(frame, index);
            stream.Write(frame, 0, index + (int)body.Length);
            while (true)
            {
                byte[] reply = new byte[ReadVarint()];
                // Read may return fewer bytes than asked, so this loops until the whole reply is
                // in.
                for (int got = 0; got < reply.Length;)
                    got += stream.Read(reply, got, reply.Length - got);
                int at = 0;
                // After the length, a reply holds the code and a result code, both varints, and
                // then the protobuf body.
                int replyCode = CryptHandler.Read(reply, ref at);
                int ret = CryptHandler.Read(reply, ref at);
                // Any other code, such as a push, has already been read in full, so skipping it
                // keeps the stream aligned on the next frame.
                if (replyCode != (int)code + 1)
                    continue;
                // On a nonzero result the body is not parsed and the reply is null, so callers
                // check ret first.
                return (ret != 0 ? null : Serializer.Deserialize<T>(new MemoryStream(reply, at, reply.Length - at)), (RetCode)ret);
            }
        }

        int ReadVarint()
        {
            int value = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = stream.ReadByte();
                // Seven bits per byte, lowest group first: bytes 0xAC 0x02 give 0x2C | (2 << 7) =
                // 300.
                value |= (b & 0x7F) << shift;
                // A byte below 0x80 has no continuation bit and ends the number.
                if (b < 0x80) return value;
            }
        }

        (S2CStartStageBattle, RetCode) Start(StageType type, int chapter, int stage, params int[] heroes)
        {
            C2SStartStageBattle req = new C2SStartStageBattle { stage_type = type, chapter_index = chapter, stage_index = stage };
            req.selected_hero.AddRange(heroes);
            return Ask<S2CStartStageBattle>(ClientNetEvent.C2SStartStageBattle, req);
        }

        (S2CEndStage, RetCode) End(StageType type, int chapter, int stage, int stars)
        {
            // A star count of zero is sent as a loss.
            return Ask<S2CEndStage>(ClientNetEvent.C2SEndStage, new C2SEndStage { stage_type = type, chapter_index = chapter, stage_index = stage, is_win = stars > 0, star_count = stars });
        }

        RetCode Sweep(int stage, int count)
        {
            // Sweeps are always normal stages, and the chapter index is left unset.
            return Ask<S2CSweepStage>(ClientNetEvent.C2SSweepStage, new C2SSweepStage { stage_type = StageType.STAGE_TYPE_NORMAL, stage_index = stage, count = count }).ret;
        }

        [Fact]
        public void AWinPaysTheStageRowAndASweepNeedsThreeStarsAndTheStamina()
        {
            var (started, ret) = Start(StageType.STAGE_TYPE_NORMAL, 0, 0, 1001, 1002);
            Assert.Equal(RetCode.RET_OK, ret);
            // On a first start the reply lists the first-clear items.
            Assert.Equal(new[] { (2001, 2), (2002, 3) }, started.reward_item.ConvertAll(i => (i.template_id, i.count)));

            var (ended, _) = End(StageType.STAGE_TYPE_NORMAL, 0, 0, 2);
            Assert.Equal(100, ended.reward_gold);
            Assert.Equal(2, ended.new_record.star);
            Assert.Equal((0, 1), (ended.next_chapter_index, ended.next_stage_index));
            Character ch = server.Account.Character;
            // 40 - 6 = 34 stamina, plus the stage's 100 gold.
            Assert.Equal((34, 100), (ch.Strength, ch.Coins));
            Assert.Equal(3, server.Account.Items.Find(i => i.TemplateId == 2002).Count);

            Assert.Equal(RetCode.STAGE_SWEEP_NOT_3_STAR, Sweep(0, 1));
            // Stage 1 is open but not cleared, and it gets the same refusal as a two-star stage;
            // index 2 is rejected as an invalid id.
            Assert.Equal(RetCode.STAGE_SWEEP_NOT_3_STAR, Sweep(1, 1));
            Assert.Equal(RetCode.STAGE_SWEEP_INVALID_STAGE_ID, Sweep(2, 1));

            Start(StageType.STAGE_TYPE_NORMAL, 0, 0, 1001);
            End(StageType.STAGE_TYPE_NORMAL, 0, 0, 3);
            Assert.Equal(28, ch.Strength);
            // Five sweeps would need 30 stamina, two more than the 28 left.
            Assert.Equal(RetCode.STAGE_NOT_ENOUGH_STRENGTH, Sweep(0, 5));
            // stage_index keeps its default of 0, the stage just cleared with three stars.
            var (swept, sweepRet) = Ask<S2CSweepStage>(ClientNetEvent.C2SSweepStage, new C2SSweepStage { stage_type = StageType.STAGE_TYPE_NORMAL, count = 2 });
            Assert.Equal(RetCode.RET_OK, sweepRet);
            Assert.Equal(2, swept.stage_reward.Count);
            // Two sweeps take 12 stamina, 28 to 16, and pay 2 × 100 on top of the 200 already
            // earned.
            Assert.Equal((16, 400), (ch.Strength, ch.Coins));
        }

        [Fact]
        public void StagesOpenInOrderForOwnedHeroesAndAChapterClearedInTimePaysItsLimitReward()
        {
            Assert.Equal(RetCode.STAGE_NOT_OPEN, Start(StageType.STAGE_TYPE_NORMAL, 0, 1, 1001).Item2);
            Assert.Equal(RetCode.STAGE_CHAPTER_NOT_OPEN, Start(StageType.STAGE_TYPE_NORMAL, 1, 0, 1001).Item2);
            // An empty hero list is refused in the same way as an instance id.
            Assert.Equal(RetCode.STAGE_HERO_INVALID, Start(StageType.STAGE_TYPE_NORMAL, 0, 0).Item2);
            Assert.Equal(RetCode.STAGE_HERO_INVALID, Start(StageType.STAGE_TYPE_NORMAL, 0, 0, 11).Item2);
            // Ending a stage that was never started.
            Assert.Equal(RetCode.STAGE_NOT_IN_STAGE, End(StageType.STAGE_TYPE_NORMAL, 0, 0, 3).Item2);

            for (int stage = 0; stage < 3; stage++)
            {
                Start(StageType.STAGE_TYPE_NORMAL, 0, stage, 1001);
                var (ended, _) = End(StageType.STAGE_TYPE_NORMAL, 0, stage, 3);
                // Clearing the last of chapter 0's three stages points the player to chapter 1's
                // first stage.
                Assert.Equal(stage < 2 ? (0, stage + 1) : (1, 0), (ended.next_chapter_index, ended.next_stage_index));
            }
            Assert.Equal(RetCode.RET_OK, Start(StageType.STAGE_TYPE_NORMAL, 1, 0, 1001).Item2);

            // Chapter 1 cleared within Map 101's first limit tier (10 minutes): 50 diamonds, once.
            C2SStageLimitReward limit = new C2SStageLimitReward { stage_type = StageType.STAGE_TYPE_NORMAL };
            Assert.Equal(RetCode.RET_OK, Ask<S2CStageLimitReward>(ClientNetEvent.C2SStageLimitReward, limit).ret);
            // 30 + 50 = 80.
            Assert.Equal(80, server.Account.Character.Diamond);
            Assert.Equal(RetCode.STAGE_LIMIT_AWARD_GET, Ask<S2CStageLimitReward>(ClientNetEvent.C2SStageLimitReward, limit).ret);
        }

        [Fact]
        public void AStarBoxOpensOnceWithItsStarsAndAnEliteResetCostsDiamonds()
        {
            C2SOpenStageBox box = new C2SOpenStageBox { stage_type = StageType.STAGE_TYPE_NORMAL, box_index = 0 };
            // Before any clear, the box's chapter counts as not open.
            Assert.Equal(RetCode.STAGE_CHAPTER_NOT_OPEN, Ask<S2COpenStageBox>(ClientNetEvent.C2SOpenStageBox, box).ret);
            Start(StageType.STAGE_TYPE_NORMAL, 0, 0, 1001);
            End(StageType.STAGE_TYPE_NORMAL, 0, 0, 1);
            // One star is too few for box 0; the three-star replay below opens it.
            Assert.Equal(RetCode.STAGE_BOX_NOT_ENOUGH_STAR, Ask<S2COpenStageBox>(ClientNetEvent.C2SOpenStageBox, box).ret);
            Start(StageType.STAGE_TYPE_NORMAL, 0, 0, 1001);
            End(StageType.STAGE_TYPE_NORMAL, 0, 0, 3);
            Assert.Equal(RetCode.RET_OK, Ask<S2COpenStageBox>(ClientNetEvent.C2SOpenStageBox, box).ret);
            Assert.Equal(RetCode.STAGE_BOX_ALREADY_OPEN, Ask<S2COpenStageBox>(ClientNetEvent.C2SOpenStageBox, box).ret);

            C2SResetStage reset = new C2SResetStage { chapter_index = 0, stage_index = 0 };
            Start(StageType.STAGE_TYPE_ELITE, 0, 0, 1001);
            End(StageType.STAGE_TYPE_ELITE, 0, 0, 3);
            // Each won elite play counts one attack on the stage.
            Assert.Equal(1, server.Account.Chapters[StageType.STAGE_TYPE_ELITE][0].Stages[0].AttackCount);
            var (done, ret) = Ask<S2CResetStage>(ClientNetEvent.C2SResetStage, reset);
            // The first reset costs 20 diamonds, taking 30 down to 10.
            Assert.Equal((RetCode.RET_OK, 1, 10), (ret, done.reset_count, server.Account.Character.Diamond));
            // Once the attack count is reset, a second reset is refused.
            Assert.Equal(RetCode.STAGE_RESET_NOT_NEED, Ask<S2CResetStage>(ClientNetEvent.C2SResetStage, reset).ret);
        }
    }
}
