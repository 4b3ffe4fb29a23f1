using System;
using game.module.battle;
using GameServer;
using lion.netty4.proto;
using Xunit;
using TowerRules = GameServer.Handlers.Tower;

namespace Game.Tests
{
    // The tower (issue 12): floors cleared one battle at a time, a box on each cleared floor, resets.
    public class TowerTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);

        public TowerTests()
        {
            server.Account.Character = new Character { Id = 1, Name = "Tester" };
            server.Account.Heroes.Add(new Hero { Id = 1, TemplateId = 1201 });
            server.Account.Heroes.Add(new Hero { Id = 2, TemplateId = 1202 });
        }

        public void Dispose()
        {
            server.Dispose();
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

            Assert.IsType<S2CStartBattleTower>(Start(1201, 1202));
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

            server.Account.Character.Vip = 1;
            Assert.IsType<S2CResetTower>(TowerRules.Reset(server));
        }
    }
}
