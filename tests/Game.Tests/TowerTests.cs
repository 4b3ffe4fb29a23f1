using System;
using System.Collections.Generic;
using System.Linq;
using game.module.battle;
using GameServer;
using lion.netty4.proto;
using UnityEngine;
using Xunit;
using static Game.Tests.JobTown;
using TowerRules = GameServer.Handlers.Tower;

namespace Game.Tests
{
    // The tower: floors cleared one battle at a time, a box on each cleared floor, resets.
    // The job's tests run the launcher's loop from the main town (the start's login is not theirs:
    // the character and its heroes are set as the start leaves them), with TowerNet's requests on a
    // game socket to the server stand-in; the rule tests ask the server stand-in's tower rules directly.
    public class TowerTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);

        public TowerTests()
        {
            server.Account.Character = new Character { Id = 1, Name = "Tester" };
            server.Account.Heroes.Add(new Hero { Id = 1, TemplateId = 1201, Level = 20, EvolutionGrade = 1 });
        }

        public void Dispose()
        {
            town?.Dispose();
            server.Dispose();
        }

        JobTown town;

        void Town()
        {
            town = new JobTown(server, true);
            // The character as the start leaves it (level 1) and its heroes as C2SListHero lists them.
            NetData.mPlayerData = new PlayerData { mLevel = 1, mIcon = "1201" };
            town.ListHeroes();
            town.Loopback<C2SOpenTower>(ClientNetEvent.C2SOpenTower);
            town.Loopback<C2SStartBattleTower>(ClientNetEvent.C2SStartBattleTower);
            town.Loopback<C2SEndBattleTower>(ClientNetEvent.C2SEndBattleTower);
            town.Loopback<C2SOpenTowerBox>(ClientNetEvent.C2SOpenTowerBox);
            town.Loopback<C2SResetTower>(ClientNetEvent.C2SResetTower);
        }

        [Fact]
        public void AWonBattleMovesTheFloorReachedOn()
        {
            Town();
            town.Run("click Lobby12", "wait 0.5", "click TowerMapPanel/Btn_Battle", "wait 0.3");
            Assert.EndsWith(" 1/1", Label("TowerMapPanel/Lab_Btn_Reset"));
            Assert.Contains("370", Label("SkyTowerFormationPanel/Lab_EnemyFighting"));   // floor 1: Tower Imp 150 + Tower Archer 220

            // The hero goes up, the battle starts and is fought by the battle code to its end.
            town.Run("click TowerHeroGrid/HeroBox", "wait 0.1", "click SkyTowerFormationPanel/Btn_Battle", "wait 0.3");
            Assert.Equal(105, SingletonUnity<LongExistManager>.Instance.getSceneId());
            List<VoStatusControll> enemies = SingletonUnity<OrcBattleManager>.Instance.livingObjs.Get(1).Select(e => e.GetComponent<VoStatusControll>()).ToList();
            Assert.Equal(new[] { 1201, 1202 }, enemies.Select(e => e.monsterModel.id).OrderBy(id => id));
            Assert.True(StageJobTests.FightToTheEnd(town) > 3);
            Assert.All(enemies, e => Assert.True(e.myHp <= 0));
            Assert.Equal(1, server.Account.Tower.Floor);
            Assert.InRange(server.Account.Tower.HeroCost[1201].left_hp, 1, 999);   // the knight's wounds, carried to the next floor
            Assert.Equal(2, server.Account.Items.Find(i => i.TemplateId == 12001).Count);   // floor 1's box, asked for after the win

            // Back in the tower, the next floor's enemies stand: Imp Captain 450.
            town.Run("click BattleResultPanel/bat0ver_btn", "wait 0.5", "click TowerMapPanel/Btn_Battle", "wait 0.3");
            Assert.Equal(2, Singleton<TowerMapCore>.Instance.CurrentTower);
            Assert.Contains("450", Label("SkyTowerFormationPanel/Lab_EnemyFighting"));
        }

        [Fact]
        public void AResetWithNoneLeftIsRefusedBeforeItIsAskedFor()
        {
            Town();
            town.Run("click Lobby12", "wait 0.5", "click TowerMapPanel/Btn_Reset", "wait 0.2", "click AlertPanel/Btn_Ok", "wait 1");
            Assert.Equal(1, server.Account.Tower.ResetsUsed);
            Assert.EndsWith(" 0/1", Label("TowerMapPanel/Lab_Btn_Reset"));
            town.Run("click TowerMapPanel/Btn_Reset", "wait 0.2");
            Assert.Equal(1, server.Account.Tower.ResetsUsed);
            // The tip of TOWER_COULD_NOT_RESET floats up (beside any tip the start's own replies raise).
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.name == "Lab_Msg" && l.transform.parent.name.StartsWith("FloatTipsPanel")
                && l.text.Contains(Locallanguage.Get("1502")));
        }

        static RetCode Refused(object reply)
        {
            return Assert.IsType<Failure>(reply).RetCode;
        }

        object Start(params int[] heroes)
        {
            C2SStartBattleTower req = new C2SStartBattleTower { battle_force = 300 };
            req.selected_hero.AddRange(heroes);
            return TowerRules.StartBattle(server, req);
        }

        object End(bool win, int hp = 600)
        {
            C2SEndBattleTower req = new C2SEndBattleTower { is_win = win, bean_attack = new BeanAttack1() };
            req.hero_cost.Add(new IOHeroCost { hero_tpl_id = 1201, left_hp = hp, left_energy = 30 });
            req.enemy_cost.Add(new IOHeroCost { hero_tpl_id = 1202, left_hp = 250 });
            return TowerRules.EndBattle(server, req);
        }

        [Fact]
        public void AWonFloorMovesOnAndItsBoxIsGivenOnce()
        {
            S2COpenTower open = Assert.IsType<S2COpenTower>(TowerRules.Open(server));
            Assert.Equal(0, open.floor);
            Assert.Equal(new[] { 1201, 1202 }, open.enemy_info.robot_lineup.ConvertAll(r => r.monster_id));
            Assert.Equal(RetCode.TOWER_ALREADY_GET_BOX, Refused(TowerRules.OpenBox(server)));   // no floor cleared: no box yet

            Assert.IsType<S2CStartBattleTower>(Start(1201));
            Assert.Equal(RetCode.TOWER_PLAYER_ALREADY_IN, Refused(Start(1201)));
            S2CEndBattleTower end = Assert.IsType<S2CEndBattleTower>(End(true));
            Assert.Equal(2, end.next_floor);
            Assert.Equal(RetCode.TOWER_PLAYER_NOT_IN, Refused(End(true)));

            open = (S2COpenTower)TowerRules.Open(server);
            Assert.Equal(1, open.floor);
            Assert.False(open.is_get_box);
            Assert.Equal(600, open.hero_cost.Find(c => c.hero_tpl_id == 1201).left_hp);
            Assert.Equal(RetCode.TOWER_NOT_GET_BOX, Refused(Start(1201)));

            S2COpenTowerBox box = Assert.IsType<S2COpenTowerBox>(TowerRules.OpenBox(server));
            Assert.Equal(12001, box.reward_item[0].template_id);
            Assert.Equal(2, server.Account.Items.Find(i => i.TemplateId == 12001).Count);
            Assert.Equal(1203, box.enemy_info.robot_lineup[0].monster_id);
            Assert.Equal(RetCode.TOWER_ALREADY_GET_BOX, Refused(TowerRules.OpenBox(server)));
        }

        [Fact]
        public void ALostFloorKeepsTheEnemysWoundsAndTheFallenHeroesStayOut()
        {
            Start(1201);
            S2CEndBattleTower end = Assert.IsType<S2CEndBattleTower>(End(false));
            Assert.False(end.is_win);
            S2COpenTower open = (S2COpenTower)TowerRules.Open(server);
            Assert.Equal(0, open.floor);
            Assert.Equal(250, open.enemy_info.robot_lineup.Find(r => r.monster_id == 1202).left_hp);
            Assert.Equal(RetCode.TOWER_HERO_NOT_EXIST, Refused(Start(1201)));
            Assert.Equal(RetCode.TOWER_HERO_NOT_EXIST, Refused(Start(9999)));
            server.Account.Heroes.Add(new Hero { Id = 2, TemplateId = 1202, Level = 19, EvolutionGrade = 1 });
            Assert.Equal(RetCode.TOWER_HERO_LEVEL_LOW, Refused(Start(1202)));
            server.Account.Heroes[1].Level = 20;
            Assert.IsType<S2CStartBattleTower>(Start(1202));
        }

        [Fact]
        public void ResetsAreOneADayPlusTheVipRows()
        {
            Start(1201);
            End(true);
            TowerRules.OpenBox(server);
            Assert.IsType<S2CResetTower>(TowerRules.Reset(server));
            Assert.Equal(3, server.Account.Items.Find(i => i.TemplateId == 12001).Count);   // chest 2 + floor 1's reset award 1
            S2COpenTower open = (S2COpenTower)TowerRules.Open(server);
            Assert.Equal(0, open.floor);
            Assert.Equal(0, open.reset_count);
            Assert.Empty(open.hero_cost);
            Assert.Equal(RetCode.TOWER_COULD_NOT_RESET, Refused(TowerRules.Reset(server)));

            server.Account.Character.Vip = 5;   // the VIP row of level 5 gives one tower reset more
            Assert.IsType<S2CResetTower>(TowerRules.Reset(server));
        }
    }
}
