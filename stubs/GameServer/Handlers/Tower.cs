// Stand-in for the game's server: the tower (TowerNet's requests): the floors, each floor's battle
// and box, and the reset, by the rules of the Tower, Monster, VIP and SystemModule tables.
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.activity;
using game.module.battle;
using game.module.question;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The account's tower since its last reset.
    /// </summary>
    public sealed class TowerState
    {
        /// <summary>Floors cleared (0: none); the floor to fight is the next one.</summary>
        public int Floor;
        /// <summary>Whether the box of the floor last cleared is taken (true while none waits).</summary>
        public bool BoxTaken = true;
        /// <summary>Resets used on ResetDay (UTC).</summary>
        public int ResetsUsed;
        public DateTime ResetDay;
        /// <summary>Each hero's health (thousandths of its max) and energy after its last battle, by template id.</summary>
        public readonly Dictionary<int, IOHeroCost> HeroCost = new Dictionary<int, IOHeroCost>();
        /// <summary>The next floor's enemies as a lost battle left them, by monster id.</summary>
        public readonly Dictionary<int, IOHeroCost> EnemyCost = new Dictionary<int, IOHeroCost>();
        /// <summary>The heroes last sent in (template ids).</summary>
        public readonly List<int> SelectedHeroes = new List<int>();
        /// <summary>The battle begun (S2CStartBattleTower.t), 0 while none is.</summary>
        public long Battle;
    }
}

namespace GameServer.Handlers
{
    public static class Tower
    {
        /// <summary>Health of a hero or enemy that has not fought, in thousandths of its max.</summary>
        public const int FullHp = 1000;
        /// <summary>The most enemies a floor puts up (the client's line-ups hold five).</summary>
        public const int MaxEnemies = 5;
        /// <summary>The lowest level of a hero sent in (TowerHeroGrid locks the heroes under it).</summary>
        public const int MinHeroLevel = 20;

        public static void Register(Server server)
        {
            server.On<C2SOpenTower>((c, req) => c.InGame ? Open(server) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SStartBattleTower>((c, req) => c.InGame ? StartBattle(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SEndBattleTower>((c, req) => c.InGame ? EndBattle(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SOpenTowerBox>((c, req) => c.InGame ? OpenBox(server) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SResetTower>((c, req) => c.InGame ? Reset(server) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>
        /// The floors cleared, the resets left, the box, the next two floors' enemies, the cleared
        /// floors' enemies and the heroes' health carried over.
        /// </summary>
        public static object Open(Server server)
        {
            Account account = server.Account;
            TowerState tower = account.Tower;
            JObject module = server.Tables.Rows("SystemModule").OfType<JObject>().FirstOrDefault(r => (string)r["name"] == "TowerMap");
            if (module != null && ((int?)module["lv"] ?? 0) > account.Character.Level)
                return new Failure(RetCode.TOWER_PLAYER_LEVEL_LOW);
            S2COpenTower reply = new S2COpenTower
            {
                floor = tower.Floor,
                reset_count = ResetsLeft(server),
                is_get_box = tower.BoxTaken,
                enemy_info = Enemy(server, tower.Floor + 1),
                next_enemy_info = Enemy(server, tower.Floor + 2),
            };
            for (int floor = 1; floor <= tower.Floor; floor++)
                reply.record_enemy.Add(Enemy(server, floor));
            reply.hero_cost.AddRange(tower.HeroCost.Values);
            reply.selected_hero.AddRange(tower.SelectedHeroes);
            return reply;
        }

        /// <summary>
        /// Begins the next floor's battle with heroes the character owns, of level 20 or more, that are
        /// still standing;
        /// refused while a battle is on, while the last floor's box waits, or past the top floor.
        /// </summary>
        public static object StartBattle(Server server, C2SStartBattleTower req)
        {
            Account account = server.Account;
            TowerState tower = account.Tower;
            if (tower.Battle != 0)
                return new Failure(RetCode.TOWER_PLAYER_ALREADY_IN);
            if (!tower.BoxTaken)
                return new Failure(RetCode.TOWER_NOT_GET_BOX);
            if (server.Tables.Row("Tower", tower.Floor + 1) == null)
                return new Failure(RetCode.RPC_FAILED);
            IOHeroCost cost;
            if (req.selected_hero.Count == 0 || req.selected_hero.Any(id => !account.Heroes.Any(h => h.TemplateId == id)
                    || (tower.HeroCost.TryGetValue(id, out cost) && cost.left_hp <= 0)))
                return new Failure(RetCode.TOWER_HERO_NOT_EXIST);
            if (account.Heroes.Any(h => req.selected_hero.Contains(h.TemplateId) && h.Level < MinHeroLevel))
                return new Failure(RetCode.TOWER_HERO_LEVEL_LOW);
            tower.SelectedHeroes.Clear();
            tower.SelectedHeroes.AddRange(req.selected_hero);
            tower.Battle = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), tower.Battle + 1);
            return new S2CStartBattleTower { t = tower.Battle };
        }

        /// <summary>
        /// Ends the battle begun. A win clears the floor: the heroes keep the health they report and
        /// the floor's box waits. A loss leaves the floor: the enemies keep the health reported and
        /// the heroes sent in fall. A quit (is_interrupt -1) changes nothing.
        /// </summary>
        public static object EndBattle(Server server, C2SEndBattleTower req)
        {
            TowerState tower = server.Account.Tower;
            if (tower.Battle == 0)
                return new Failure(RetCode.TOWER_PLAYER_NOT_IN);
            tower.Battle = 0;
            if (req.is_interrupt != -1)
            {
                if (req.is_win)
                {
                    tower.Floor++;
                    foreach (IOHeroCost cost in req.hero_cost)
                        tower.HeroCost[cost.hero_tpl_id] = Cost(cost.hero_tpl_id, cost.left_hp, cost.left_energy);
                    tower.EnemyCost.Clear();
                    tower.BoxTaken = Items((string)server.Tables.Row("Tower", tower.Floor)?["chest"]).Count == 0;
                }
                else
                {
                    foreach (IOHeroCost cost in req.enemy_cost)
                        tower.EnemyCost[cost.hero_tpl_id] = Cost(cost.hero_tpl_id, cost.left_hp, cost.left_energy);
                    foreach (int id in tower.SelectedHeroes)
                        tower.HeroCost[id] = Cost(id, 0, 0);
                }
            }
            return new S2CEndBattleTower
            {
                is_win = req.is_win && req.is_interrupt != -1,
                next_floor = tower.Floor + 1,
                is_interrupt = req.is_interrupt,
                hasBoxAward = false,
            };
        }

        /// <summary>
        /// Gives the box (the Tower row's chest) of the floor last cleared, once; a floor not yet
        /// cleared has no box to give.
        /// </summary>
        public static object OpenBox(Server server)
        {
            TowerState tower = server.Account.Tower;
            if (tower.Floor == 0 || tower.BoxTaken)
                return new Failure(RetCode.TOWER_ALREADY_GET_BOX);
            tower.BoxTaken = true;
            S2COpenTowerBox reply = new S2COpenTowerBox
            {
                enemy_info = Enemy(server, tower.Floor + 1),
                next_enemy_info = Enemy(server, tower.Floor + 2),
            };
            reply.reward_item.AddRange(Give(server, (string)server.Tables.Row("Tower", tower.Floor)["chest"]));
            return reply;
        }

        /// <summary>
        /// Starts the tower again from its first floor, once a day plus the VIP row's tower resets;
        /// the Tower row of the highest floor cleared gives its reset award.
        /// </summary>
        public static object Reset(Server server)
        {
            TowerState tower = server.Account.Tower;
            if (ResetsLeft(server) <= 0)
                return new Failure(RetCode.TOWER_COULD_NOT_RESET);
            if (tower.Floor > 0)
                Give(server, (string)server.Tables.Row("Tower", tower.Floor)?["award"]);
            tower.ResetsUsed++;
            tower.Floor = 0;
            tower.BoxTaken = true;
            tower.Battle = 0;
            tower.HeroCost.Clear();
            tower.EnemyCost.Clear();
            return new S2CResetTower
            {
                enemy_info = Enemy(server, 1) ?? new IOTowerEnemy { enemy_type = ENEMY_TYPE.ENEMY_TYPE_ROBOT, name = string.Empty },
                next_enemy_info = Enemy(server, 2),
            };
        }

        /// <summary>
        /// One reset a day, and as many more as the VIP table's tower field gives the character's
        /// VIP level (the client's TowerMapPanel counts the same).
        /// </summary>
        public static int ResetsLeft(Server server)
        {
            TowerState tower = server.Account.Tower;
            if (tower.ResetDay != DateTime.UtcNow.Date)
            {
                tower.ResetDay = DateTime.UtcNow.Date;
                tower.ResetsUsed = 0;
            }
            return server.Tables.Int("VIP", server.Account.Character.Vip, "tower") + 1 - tower.ResetsUsed;
        }

        /// <summary>
        /// A floor's enemies: the Monster rows whose fighting lies between the floor's fightingdown
        /// and fightingup, at most five, named after the first; the next floor's as a lost battle
        /// left them. Null past the top floor.
        /// </summary>
        public static IOTowerEnemy Enemy(Server server, int floor)
        {
            JObject row = server.Tables.Row("Tower", floor);
            if (row == null)
                return null;
            float down = (float?)row["fightingdown"] ?? 0, up = (float?)row["fightingup"] ?? 0;
            List<JObject> monsters = server.Tables.Rows("Monster").OfType<JObject>()
                .Where(m => (int?)m["fighting"] >= down && (int?)m["fighting"] <= up)
                .OrderBy(m => (int?)m["id"]).Take(MaxEnemies).ToList();
            IOTowerEnemy enemy = new IOTowerEnemy
            {
                enemy_type = ENEMY_TYPE.ENEMY_TYPE_ROBOT,
                name = monsters.Select(m => (string)m["name"]).FirstOrDefault() ?? string.Empty,
                level = monsters.Select(m => (int?)m["lv"] ?? 0).DefaultIfEmpty(0).Max(),
            };
            TowerState tower = server.Account.Tower;
            foreach (JObject m in monsters)
            {
                int id = (int)m["id"];
                IOHeroCost cost;
                if (floor != tower.Floor + 1 || !tower.EnemyCost.TryGetValue(id, out cost))
                    cost = Cost(id, FullHp, 0);
                enemy.robot_lineup.Add(new IOLineupRobot { monster_id = id, left_hp = cost.left_hp, left_energy = cost.left_energy });
            }
            return enemy;
        }

        static IOHeroCost Cost(int id, int hp, int energy)
        {
            return new IOHeroCost { hero_tpl_id = id, left_hp = hp, left_energy = energy };
        }

        /// <summary>
        /// A table's item list: "template|count" entries joined by '-' (the tables' list separator).
        /// </summary>
        static List<ProtoItemInfoRaw> Items(string text)
        {
            List<ProtoItemInfoRaw> items = new List<ProtoItemInfoRaw>();
            foreach (string entry in (text ?? string.Empty).Split('-', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split('|');
                int id, count;
                if (parts.Length == 2 && int.TryParse(parts[0], out id) && int.TryParse(parts[1], out count))
                    items.Add(new ProtoItemInfoRaw { template_id = id, count = count });
            }
            return items;
        }

        /// <summary>
        /// Puts a table's item list in the bag and pushes each stack's new count.
        /// </summary>
        static List<ProtoItemInfoRaw> Give(Server server, string text)
        {
            List<ProtoItemInfoRaw> items = Items(text);
            foreach (ProtoItemInfoRaw raw in items)
                Heroes.Give(server, raw.template_id, raw.count);
            return items;
        }
    }
}
