// Stand-in for the game's server: the world boss rooms (laboratoryTotal, laboratoryStage): the
// rooms open today, a stage chosen for a battle or a sweep, and the battle's end.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.boss;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Boss
    {
        /// <summary>The sweep ticket that a sweep costs (the stage's sweep count of it a run).</summary>
        public const int SweepTicket = 11080001;
        /// <summary>The award id of coins.</summary>
        public const int Coins = 1000;

        /// <summary>The server's clock; a room is open on the week days its time field lists.</summary>
        public static Func<DateTime> Now = () => DateTime.Now;

        public static void Register(Server server)
        {
            server.On<C2SListBossLog>((c, req) => c.InGame ? ListLog(server) : new Failure(RetCode.NO_PLAYER_INFO));
            // The bag and stamina changes go out before the reply: the map reads the tickets left
            // when the sweep's reply comes.
            server.On<C2SBossPointChoose>((c, req) => c.InGame ? Choose(server, c.Push, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SBossWarEnd>((c, req) => c.InGame ? WarEnd(server, c.Push, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>Week day as the table counts it: 1 Monday ... 7 Sunday.</summary>
        static int WeekDay(DateTime day)
        {
            return day.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)day.DayOfWeek;
        }

        static List<int> Ids(JToken field, char separator)
        {
            return ((string)field ?? string.Empty).Split(separator, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        static bool IsOpen(JObject room)
        {
            return Ids(room["time"], '|').Contains(WeekDay(Now()));
        }

        /// <summary>The account's record of a room, its challenge count set back on a new day.</summary>
        static BossRoom Room(Account account, int bossId)
        {
            BossRoom room;
            if (!account.BossRooms.TryGetValue(bossId, out room))
                account.BossRooms[bossId] = room = new BossRoom { BossId = bossId, CountDay = Now().Date };
            if (room.CountDay != Now().Date)
            {
                room.CountDay = Now().Date;
                room.ChallengeCount = 0;
            }
            return room;
        }

        /// <summary>Every room of the table, open today or not, with its stages' grades.</summary>
        public static object ListLog(Server server)
        {
            S2CListBossLog reply = new S2CListBossLog();
            foreach (JObject row in server.Tables.Rows("laboratoryTotal").OfType<JObject>())
            {
                int bossId = (int)row["id"];
                BossRoom room = Room(server.Account, bossId);
                BossLogMsg msg = new BossLogMsg { boss_id = bossId, is_open = IsOpen(row), channel_cnt = room.ChallengeCount };
                foreach (int point in Ids(row["stage"], '|'))
                {
                    int advance;
                    room.Advance.TryGetValue(point, out advance);
                    msg.pointMsg.Add(new PointMsg { point_id = point, advance = advance });
                }
                msg.sel_heros.AddRange(room.SelHeroes);
                reply.bossLogMsg.Add(msg);
            }
            return reply;
        }

        /// <summary>
        /// sweepCnt 0 starts a battle on the stage (its award is fixed now and given when it is
        /// won); more sweeps the stage that many times at once, each run paid and awarded as a win.
        /// </summary>
        public static object Choose(Server server, Action<object> push, C2SBossPointChoose req)
        {
            Account account = server.Account;
            Character ch = account.Character;
            JObject total = server.Tables.Row("laboratoryTotal", req.boss_id);
            JObject stage = server.Tables.Row("laboratoryStage", req.point_id);
            if (total == null || stage == null || !Ids(total["stage"], '|').Contains(req.point_id) || req.sweepCnt < 0)
                return new Failure(RetCode.BOSS_PARAM_ERROR);
            if (!IsOpen(total))
                return new Failure(RetCode.BOSS_NOT_OPEN);
            if (ch.Level < (int)stage["lv"])
                return new Failure(RetCode.BOSS_POINT_LOCK);
            BossRoom room = Room(account, req.boss_id);
            int runs = Math.Max(1, req.sweepCnt);
            if (room.ChallengeCount + runs > (int)total["num"])
                return new Failure(RetCode.BOSS_CHALLEN_LACK);
            Stamina.Recover(ch, server.Tables, Stamina.Now());
            if (ch.Strength < (int)stage["winenergy"] * runs)
                return new Failure(RetCode.BOSS_STRENGTH_LACK);

            S2CBossPointChoose reply = new S2CBossPointChoose { boss_id = req.boss_id, point_id = req.point_id, sweepCnt = req.sweepCnt };
            if (req.sweepCnt == 0)
            {
                if (room.BattlePoint != 0)
                    return new Failure(RetCode.BOSS_IN_BATTLE);
                if (req.sel_heros.Count == 0 || req.sel_heros.Any(id => !account.Heroes.Any(h => h.TemplateId == id)))
                    return new Failure(RetCode.BOSS_PARAM_ERROR);
                room.SelHeroes.Clear();
                room.SelHeroes.AddRange(req.sel_heros);
                room.BattlePoint = req.point_id;
                room.BattleAward.Clear();
                room.BattleAward.AddRange(Award(stage));
                reply.warAward.Add(WarAward(room.BattleAward));
                return reply;
            }

            int advance;
            room.Advance.TryGetValue(req.point_id, out advance);
            if (advance < 3)
                return new Failure(RetCode.BOSS_CANOT_USE_SWEEP);
            Item tickets = account.Items.FirstOrDefault(i => i.TemplateId == SweepTicket);
            int ticketCost = (int)stage["sweep"] * runs;
            if ((tickets == null ? 0 : tickets.Count) < ticketCost)
                return new Failure(RetCode.BOSS_SWEEP_COUPON_LACK);

            Give(server, push, SweepTicket, -ticketCost);
            ch.Strength -= (int)stage["winenergy"] * runs;
            push(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            room.ChallengeCount += runs;
            for (int i = 0; i < runs; i++)
            {
                List<Item> award = Award(stage);
                foreach (Item item in award)
                    Give(server, push, item.TemplateId, item.Count);
                reply.warAward.Add(WarAward(award));
            }
            int other = (int?)stage["award2"] ?? 0;
            if (other > 0)
            {
                Give(server, push, other, runs);
                reply.sweepAward.Add(new SweepAward { award_id = other, award_cnt = runs });
            }
            return reply;
        }

        /// <summary>
        /// Ends the battle under way. A win costs the stage's winenergy, counts a challenge, keeps
        /// the best grade (advance 1 to 3) and gives the award fixed at the start; a loss costs
        /// its loseenergy; a battle left (is_interrupt -1) costs nothing.
        /// </summary>
        public static object WarEnd(Server server, Action<object> push, C2SBossWarEnd req)
        {
            Account account = server.Account;
            Character ch = account.Character;
            BossRoom room;
            if (!account.BossRooms.TryGetValue(req.boss_id, out room) || room.BattlePoint == 0 || room.BattlePoint != req.point_id)
                return new Failure(RetCode.BOSS_NOT_IN_BATTLE);
            if (req.result && (req.advance < 1 || req.advance > 3))
                return new Failure(RetCode.BOSS_PARAM_ERROR);
            JObject stage = server.Tables.Row("laboratoryStage", req.point_id);
            room.BattlePoint = 0;
            S2CBossWarEnd reply = new S2CBossWarEnd { is_interrupt = req.is_interrupt, result = req.result && req.is_interrupt != -1 };
            if (req.is_interrupt == -1)
                return reply;

            Stamina.Recover(ch, server.Tables, Stamina.Now());
            ch.Strength = Math.Max(0, ch.Strength - (int)stage[reply.result ? "winenergy" : "loseenergy"]);
            push(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            if (reply.result)
            {
                room.ChallengeCount++;
                int best;
                room.Advance.TryGetValue(req.point_id, out best);
                room.Advance[req.point_id] = Math.Max(best, req.advance);
                foreach (Item item in room.BattleAward)
                    Give(server, push, item.TemplateId, item.Count);
                reply.warAward.Add(WarAward(room.BattleAward));
            }
            return reply;
        }

        /// <summary>A win's award: the stage's award_money in coins and one of each award item.</summary>
        static List<Item> Award(JObject stage)
        {
            List<Item> award = new List<Item>();
            int money = (int?)stage["award_money"] ?? 0;
            if (money > 0)
                award.Add(new Item { TemplateId = Coins, Count = money });
            foreach (int id in Ids(stage["award"], '-'))
                award.Add(new Item { TemplateId = id, Count = 1 });
            return award;
        }

        static WarAward WarAward(List<Item> award)
        {
            WarAward war = new WarAward();
            foreach (Item item in award)
                war.awardInfo.Add(new AwardInfo { award_id = item.TemplateId, award_cnt = item.Count });
            return war;
        }

        /// <summary>Adds (or takes, when negative) coins or a bag item and pushes the new amount.</summary>
        static void Give(Server server, Action<object> push, int templateId, int count)
        {
            Account account = server.Account;
            if (templateId == Coins)
            {
                account.Character.Coins += count;
                push(new PushPropertyChange { type = PropertyType.COINS, value = account.Character.Coins });
                return;
            }
            Item item = account.Items.FirstOrDefault(i => i.TemplateId == templateId);
            if (item == null)
                account.Items.Add(item = new Item { Id = account.NewId(), TemplateId = templateId });
            item.Count += count;
            if (item.Count <= 0)
                account.Items.Remove(item);
            push(new PushItemChange { id = item.Id, template_id = templateId, count = Math.Max(0, item.Count) });
        }
    }
}
