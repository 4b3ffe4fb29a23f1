using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using UnityEngine;
using Xunit;
using static Game.Tests.JobTown;

namespace Game.Tests
{
    // The heroes job in the launcher's loop against the server stand-in: hero 1004 of the tavern is
    // fed a potion, wears its six pieces, advances and evolves, and its attributes follow the Hero
    // row each time. The start does not reach the main town yet, so the town's part is played
    // here: the base info, bag and hero list come from the server, and each request that the hero
    // screens send goes to the server on a game socket, its reply and pushes handed to the client
    // as its dispatcher would.
    public class HeroesJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;
        readonly Launcher.Commands commands;

        public HeroesJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Coins = 20000, Strength = 60 };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            account.Heroes.Add(Heroes.NewHero(server, 2006));
            foreach (int template in new[] { 10900001, 10900002, 10900003, 10900004, 10900005, 10900006 })
                account.Items.Add(new Item { Id = account.NewId(), TemplateId = template, Count = 1 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = 11050012, Count = 3 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = 11030001, Count = 12 });
            town = new JobTown(server, false);
            commands = town.Commands;
            town.Loopback<C2SUseItem>(ClientNetEvent.C2SUseItem);
            town.Loopback<C2SPutUpEquip>(ClientNetEvent.C2SPutUpEquip);
            town.Loopback<C2SListHero>(ClientNetEvent.C2SListHero);
            town.Loopback<C2SFumoAuto>(ClientNetEvent.C2SFumoAuto);
            town.Loopback<C2SUpgradeHeroSkill>(ClientNetEvent.C2SUpgradeHeroSkill);
            town.Listen<int>(ClientNetEvent.C2SHeroAdvance, id => town.Ask(ClientNetEvent.C2SHeroAdvance, new C2SHeroAdvance { hero_template_id = id }));
            town.Listen<int>(ClientNetEvent.C2SHeroEvolution, id => town.Ask(ClientNetEvent.C2SHeroEvolution, new C2SHeroEvolution { hero_template_id = id }));
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        /// <summary>
        /// What the town keeps of the base info (as NetLogicCenter reads ProtoCharacterBaseInfo,
        /// whose login bridge lives once a process), then the bag and the heroes from the server.
        /// </summary>
        void EnterTown()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGold = ch.Coins, mDiamond = ch.Diamond, mVipLevel = ch.Vip, mGuildID = -1 };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            town.Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
        }

        static float Power() => Singleton<PlayerCore>.Instance.FindHeroCore(1004).GetAttibute(AttributeType.Power);

        [Fact]
        public void FeedingEquippingAdvancingAndEvolvingRaiseTheHerosAttributesByTheHeroRow()
        {
            EnterTown();
            // The main town's hero button.
            Singleton<GameStatus>.Instance.Go(PartType.HeroTavern);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click HeroOwnContent_1004/hero1004Content"));
            commands.Run("wait 0.5");
            // The prefab's six wear effects, one a slot, which a blank prefab lacks.
            MsgContent content = Launcher.Commands.Find("msgContent", out _).GetComponent<MsgContent>();
            for (int i = 0; i < 6; i++)
                content.Effect_UI_Hero_Equip.Add(new GameObject("Effect_UI_Hero_Equip" + i));
            Assert.Equal(13.5f, Power()); // power 12 + s_power 1.5 x level 1

            // Advancing before the six pieces are worn: the button is grey and takes no click.
            Assert.False(commands.Run("click advanced_btn"));

            Assert.True(commands.Run("click msgContent/m_pAddExp"));
            commands.Run("wait 0.3");
            GameObject potion = UnityEngine.Object.FindObjectsOfType<UISprite>().First(s => s.name == "Spr_Icon" && s.spriteName == "11050012").transform.parent.gameObject;
            Assert.True(UICamera.Click(potion));
            commands.Run("wait 0.3");
            Assert.Equal("2", Label("msgContent/lvLabel"));
            Assert.Equal("300/400", Label("msgContent/expLabel"));
            Assert.Equal(15f, Power());

            commands.Run("click heroexpitem/m_pClose");
            Assert.True(commands.Run("click AllEquipItem"));
            commands.Run("wait 0.3");
            Assert.Equal(33f, Power()); // six pieces of power 3
            string fightWorn = Label("msgContent/fightLabel");

            Assert.True(commands.Run("click advanced_btn"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click AlertPanel/Btn_Ok"));
            commands.Run("wait 0.5");
            Assert.Equal(21f, Power()); // q_power 6 at grade 1, its slots empty again
            Assert.Equal(18000, NetData.mPlayerData.mGold); // AdvancedGold 2000
            Assert.NotEqual(fightWorn, Label("msgContent/fightLabel"));

            Assert.True(commands.Run("click evolution_btn"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click AlertPanel/Btn_Ok"));
            commands.Run("wait 0.5");
            Assert.Equal(21.6f, Power(), 3); // s_power 1.8 at two stars
            Assert.Equal(2, Heroes.Count(server.Account, 11030001)); // Others 1300: ten shards
        }

        [Fact]
        public void EnchantingAWornPieceAutomaticallyAddsItsEnchantRow()
        {
            Account account = server.Account;
            account.Character.Diamond = 50;
            for (int slot = 1; slot <= 6; slot++)
                account.Heroes[0].Equips.Add(new HeroEquip { Position = slot });
            EnterTown();
            // The main town's workshop button.
            Singleton<GameStatus>.Instance.Go(PartType.Enhance);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click alchemWpon0"));
            // The prefab's five attribute rows of the enchanting panel, which a blank prefab lacks.
            FuMoFunctions functions = Launcher.Commands.Find("FuMo/Functions", out _).GetComponent<FuMoFunctions>();
            for (int i = 0; i < 5; i++)
            {
                GameObject row = new GameObject("attribute" + i);
                row.transform.parent = functions.transform;
                functions.objAtrributeList.Add(row);
                functions.AttributeList.Add(row.AddComponent<FuMoAttribute>());
            }
            commands.Run("wait 0.5");
            Assert.Equal(31.5f, Power()); // 12 + 1.5 + six pieces of power 3
            Assert.Equal("10", Label("FuMo/Functions/DiamondCount")); // 20 points at 0.5 diamond

            Assert.True(commands.Run("click FuMo/ZiDongBtn"));
            commands.Run("wait 1");
            Assert.Equal(33.5f, Power()); // the piece's Enchant row: power 2 a grade
            Assert.Equal(40, NetData.mPlayerData.mDiamond);
            Assert.Equal(1, account.Heroes[0].Equips[0].FumoGrade);
        }

        [Fact]
        public void UpgradingASkillSpendsAPointAndGold()
        {
            server.Account.Heroes[0].Level = 3;
            EnterTown();
            Singleton<GameStatus>.Instance.Go(PartType.HeroTavern);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click HeroOwnContent_1004/hero1004Content"));
            commands.Run("wait 0.5");
            // The skill tab (a blank prefab's tab takes no click, so it is picked as the panel does).
            Launcher.Commands.Find("HeroMsgPanel", out _).GetComponent<HeroMsgPanel>().tabMenuManager.SelectByIndex(1);
            commands.Run("wait 0.3");
            Transform rows = Launcher.Commands.Find("heroSkill/Grid_Skills", out _).transform;
            Assert.EndsWith(" Lv.1", rows.GetChild(1).GetComponent<UILabel>().text);
            Assert.True(UICamera.Click(rows.GetChild(1).gameObject));
            commands.Run("wait 0.3");
            Assert.EndsWith(" Lv.2", rows.GetChild(1).GetComponent<UILabel>().text);
            // Exp row 1's skill_money, one of the ten points.
            Assert.Equal((19900, 9), (server.Account.Character.Coins, server.Account.Character.SkillPoint));
            Assert.Equal(2, Singleton<PlayerCore>.Instance.FindHeroCore(1004).mHeroInfo.skill_level[0]);
        }
    }
}
