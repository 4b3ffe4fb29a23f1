using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using Xunit;
using static Game.Tests.JobTown;

namespace Game.Tests
{
    // The heroes job in the launcher's loop against the server stand-in, by clicks from the main
    // town: hero 1004 made from its shards, fed a potion, dressed, advanced and evolved, a skill,
    // skill points bought and a rune; then the workshop: a worn piece enchanted by hand and
    // automatically, a piece made from the handbook and three runes fused. The hero's attributes
    // follow the Hero row.
    public class HeroesJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public HeroesJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Coins = 20000, Diamond = 50 };
            foreach (int template in new[] { 10900002, 10900003, 10900004, 10900005, 10900006 })
                Bag(template, 1);
            foreach ((int template, int count) in new[] { (10900001, 2), (11030001, 40), (11050012, 2), (11500001, 4), (11170001, 1), (11040001, 2), (11000001, 3) })
                Bag(template, count);
            town = new JobTown(server, true);
            town.Loopback<C2SHechengHero>(ClientNetEvent.C2SHechengHero);
            town.Loopback<C2SUseItem>(ClientNetEvent.C2SUseItem);
            town.Loopback<C2SPutUpEquip>(ClientNetEvent.C2SPutUpEquip);
            town.Loopback<C2SUpgradeHeroSkill>(ClientNetEvent.C2SUpgradeHeroSkill);
            town.Loopback<C2SHeroSkillPointCd>(ClientNetEvent.C2SHeroSkillPointCd);
            town.Loopback<C2SBuySkillPoint>(ClientNetEvent.C2SBuySkillPoint);
            town.Loopback<C2SUnlockRune>(ClientNetEvent.C2SUnlockRune);
            town.Loopback<C2SPutupRune>(ClientNetEvent.C2SPutupRune);
            town.Loopback<C2SFuMo>(ClientNetEvent.C2SFuMo);
            town.Loopback<C2SFumoAuto>(ClientNetEvent.C2SFumoAuto);
            town.Loopback<C2SHechengEquip>(ClientNetEvent.C2SHechengEquip);
            town.Loopback<C2SRuneCombineRate>(ClientNetEvent.C2SRuneCombineRate);
            town.Loopback<C2SRuneCombie>(ClientNetEvent.C2SRuneCombie);
            town.Listen<int>(ClientNetEvent.C2SHeroAdvance, id => town.Ask(ClientNetEvent.C2SHeroAdvance, new C2SHeroAdvance { hero_template_id = id }));
            town.Listen<int>(ClientNetEvent.C2SHeroEvolution, id => town.Ask(ClientNetEvent.C2SHeroEvolution, new C2SHeroEvolution { hero_template_id = id }));
            Character ch = account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGold = ch.Coins, mDiamond = ch.Diamond, mGuildID = -1, mIcon = "1" };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            town.Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            town.Ask(ClientNetEvent.C2SListHero, new C2SListHero());
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            town.Run("wait 0.5");
        }

        void Bag(int template, int count) => server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = template, Count = count });

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        static float Power() => Singleton<PlayerCore>.Instance.FindHeroCore(1004).GetAttibute(AttributeType.Power);

        /// <summary>The hero 1004 from its shards (Items function 1004-30), then its page.</summary>
        void MakeTheHero()
        {
            town.Run("click hero_btn", "wait 0.5", "click noHasHeroTab", "wait 0.5", "click combine1004", "wait 0.5",
                "click hasHeroTab", "wait 0.5", "click hero1004Content", "wait 0.5");
        }

        /// <summary>The big potion (Items value 500) from the potions' list: the second, after the small one.</summary>
        void Feed() => town.Run("click msgContent/m_pAddExp", "wait 0.3", "click m_pGrid/ItemBox#2", "wait 0.3", "click heroexpitem/m_pClose");

        [Fact]
        public void FeedingDressingAdvancingAndEvolvingRaiseTheHerosAttributesByTheHeroRow()
        {
            MakeTheHero();
            Assert.Equal(10, Heroes.Count(server.Account, 11030001));
            Assert.Equal(13.5f, Power()); // power 12 + s_power 1.5 x level 1
            // Advancing before the six pieces are worn: the button is grey and takes no click.
            Assert.False(town.Commands.Run("click advanced_btn"));

            Feed();
            Assert.Equal(("2", "300/400", 15f), (Label("msgContent/lvLabel"), Label("msgContent/expLabel"), Power()));
            town.Run("click AllEquipItem", "wait 0.3");
            Assert.Equal(33f, Power()); // six pieces of power 3
            town.Run("click advanced_btn", "wait 0.5", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Equal((21f, 18000), (Power(), NetData.mPlayerData.mGold)); // q_power 6 at grade 1 for AdvancedGold 2000; slots empty
            town.Run("click evolution_btn", "wait 0.5", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Equal(21.6f, Power(), 3); // s_power 1.8 at two stars
            Assert.Equal(0, Heroes.Count(server.Account, 11030001)); // Others 1300: ten shards
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void ASkillRowTakesAPointAndARuneGoesInItsSlot()
        {
            MakeTheHero();
            Feed(); // a skill goes up to the hero's level
            HeroCore hero = Singleton<PlayerCore>.Instance.FindHeroCore(1004);
            Assert.Equal(hero.mSkillIdList.Count, hero.skillList.Count); // the hero's data came again, its skills once
            town.Run("click skillTabMenu", "wait 0.3", "click Grid_Skills/New Game Object#2", "wait 0.3");
            Assert.EndsWith(" Lv.2", Label("Grid_Skills/New Game Object#2"));
            Assert.Equal((19900, 9), (server.Account.Character.Coins, server.Account.Character.SkillPoint)); // Exp row 1's skill_money
            // Points are bought only when none are left: VIP 0's sk_points 10 for skill_d's first 50 diamonds.
            town.Run("click Btn_BuySkillPoint", "wait 0.3");
            Assert.Equal(RetCode.HERO_SKILL_NOT_ZERO, town.Refused.Single());
            server.Account.Character.SkillPoint = 0; // spent on other heroes
            town.Run("click Btn_BuySkillPoint", "wait 0.3");
            Assert.Equal(("10/10", 0), (Label("heroSkill/Lab_SkillPoint"), server.Account.Character.Diamond));

            town.Run("click RuneTabMenu", "wait 0.3", "click runeframe_btn", "wait 0.3", "click runeContent/grid/runedata/ItemBox", "click InlayRune", "wait 0.3", "click AlertPanel/Btn_Ok", "wait 0.5");
            Assert.Equal("11500001", Launcher.Commands.Find("runeframe_btn/spr_Icon", out _).GetComponent<UISprite>().spriteName);
            // The rune's power 50 (Items), in tenths of a percent: power 5% up.
            Assert.Equal((15.75f, "Rune bonus: Strength+5%  "), (Power(), Label("runeContent/lab_addition")));
            // The fourth slot opens with a hammer (Others 1710: one for the first).
            town.Run("click RuneLock", "wait 0.3", "click itemGrid/unlockitem#1", "wait 0.5");
            Assert.Equal((3, 0), (server.Account.Heroes[0].RuneOpen.Single(), Heroes.Count(server.Account, 11170001)));
            Assert.Equal(11500001, server.Account.Heroes[0].Runes[0]);
        }

        [Fact]
        public void TheWorkshopEnchantsAWornPieceMakesAPieceAndFusesRunes()
        {
            MakeTheHero();
            town.Run("click AllEquipItem", "wait 0.3", "click skillClose_btn", "wait 0.5", "click heroTavernPanelClose", "wait 0.5", "click alchemy_btn", "wait 0.5");
            // By hand: two stones of 10 against the first threshold 20, 10 gold a point.
            town.Run("click alchemWpon0", "wait 0.3", "click alchemItem", "click alchemItem", "click fumoBtn", "wait 0.5");
            Assert.Equal((1, 19800), (server.Account.Heroes[0].Equips[0].FumoGrade, server.Account.Character.Coins));
            Assert.Equal(33.5f, Power()); // 13.5, six pieces of power 3, the piece's Enchant row: power 2 a grade
            // Automatically: the second threshold 40 at 0.5 diamond a point.
            town.Run("click FuMo/ZiDongBtn", "wait 0.5");
            Assert.Equal((2, 30, 35.5f), (server.Account.Heroes[0].Equips[0].FumoGrade, NetData.mPlayerData.mDiamond, Power()));

            // The handbook's first piece: its HeCheng row, the lower piece, three fragments and 500 gold.
            town.Run("click AlchemyPanel/tabMenuManager/parent/modelTabMenu#3", "wait 0.3", "click grid/tuJianMaterial#1", "wait 0.3", "click hcTreeContent/Btn_HeCheng", "wait 0.5");
            Assert.Equal((1, 19300), (Heroes.Count(server.Account, 10900101), server.Account.Character.Coins));

            town.Run("click HeChengContent/Btn_Close", "click fusion_Tabmenu", "wait 0.3", "click fusionframe", "click fusioncontent/grid/runedata/ItemBox",
                "click frame1/ItemBox", "click fusioncontent/grid/runedata/ItemBox", "click frame2/ItemBox", "click fusioncontent/grid/runedata/ItemBox", "click btn_Fusion", "wait 0.5");
            Assert.Equal((1, 1), (Heroes.Count(server.Account, 11500011), Heroes.Count(server.Account, 11500001))); // RuneCombine 1: three for 1000 gold
            Assert.Empty(town.Refused);
        }
    }
}
