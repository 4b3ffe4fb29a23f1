/*
 * Exercises the server's hero handlers by calling them directly, with no socket. Each test gets a
 * new server and an account whose level 3 character holds 10000 coins and 100 diamonds and owns
 * hero 1004. Each test then steps through a rule: it is refused, the missing items or gold are
 * supplied, and it is accepted. It checks either the reply type or the Failure's RetCode, and
 * reads balances and item counts back. Dispose stops each test's server, so no account state
 * carries from one test to the next.
 */
using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The heroes' rules on the server stand-in, by the rows of src/Resources/Data (Hero 1004,
    // Items, Exp, Others, VIP, Enchantquality, HeCheng, RuneCombine).
    public class HeroesTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly Account account;
        readonly Hero hero;

        public HeroesTests()
        {
            account = server.Account;
            // Level 3 caps the hero in the exp potion test; the coin and diamond amounts are the
            // baselines the expected balances are counted from, e.g. 10000 - 2000 for the first
            // advance = 8000.
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 3, Coins = 10000, Diamond = 100 };
            hero = Heroes.NewHero(server, 1004);
            account.Heroes.Add(hero);
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Each call adds a separate bag entry with a fresh id, even for a template already held.
        /// </summary>
        void Give(int templateId, int count) => account.Items.Add(new Item { Id = account.NewId(), TemplateId = templateId, Count = count });

        /// <summary>
        /// Fails the test unless the reply is exactly a Failure, then yields its code so the
        /// assertions can compare the reason for the refusal.
        /// </summary>
        static RetCode Refused(object reply) => Assert.IsType<Failure>(reply).RetCode;

        [Fact]
        public void ExpPotionsLevelTheHeroUpToTheCharacterLevel()
        {
            Give(11050012, 5);
            // 3 x 500: level 1 takes 200 and level 2 400; level 3 is the character's, its bar stops full (600).
            Assert.IsType<S2CUseItem>(Heroes.UseItem(server, new C2SUseItem { item_id = 11050012, item_count = 3, target_id = 1004 }));
            Assert.Equal((3, 600), (hero.Level, hero.LevelExp));
            // 5 given minus 3 used leaves 2.
            Assert.Equal(2, Heroes.Count(account, 11050012));
            Assert.Equal(RetCode.ITEM_COUNT_NOT_ENOUGH, Refused(Heroes.UseItem(server, new C2SUseItem { item_id = 11050012, item_count = 1, target_id = 1004 })));
            // A template that was never given counts as none held.
            Assert.Equal(RetCode.ITEM_COUNT_NOT_ENOUGH, Refused(Heroes.UseItem(server, new C2SUseItem { item_id = 11050011, item_count = 1, target_id = 1004 })));
        }

        [Fact]
        public void AdvancingNeedsSixPiecesAndGoldAndEvolvingNeedsShards()
        {
            // No equipment is worn yet, so advancing is refused.
            Assert.Equal(RetCode.EQUIP_NOT_ENOUGH_EQUIPMENT, Refused(Heroes.Advance(server, new C2SHeroAdvance { hero_template_id = 1004 })));
            // One piece per slot: template 10900000 + slot, for slots 1 to 6.
            for (int slot = 1; slot <= 6; slot++)
                Give(10900000 + slot, 1);
            // position lists every slot to fill in one request, so all six are worn by a single
            // call.
            S2CPutUpEquip worn = Assert.IsType<S2CPutUpEquip>(Heroes.PutUpEquip(server, new C2SPutUpEquip { hero_template_id = 1004, position = { 1, 2, 3, 4, 5, 6 } }));
            Assert.Equal(6, worn.hero_info.equip_info.Count);
            S2CHeroAdvance advanced = Assert.IsType<S2CHeroAdvance>(Heroes.Advance(server, new C2SHeroAdvance { hero_template_id = 1004 }));
            // AdvancedGold "2000-5000": grade 0 pays 2000; the new grade starts with empty slots.
            Assert.Equal((1, 0, 8000), (advanced.hero_info.advance_grade, advanced.hero_info.equip_info.Count, account.Character.Coins));
            // Grade 1's pieces need hero level 5.
            Give(10900101, 1);
            // The hero has not been levelled in this test, so the grade 1 piece is refused.
            Assert.Equal(RetCode.EQUIP_LEVEL_LOW, Refused(Heroes.PutUpEquip(server, new C2SPutUpEquip { hero_template_id = 1004, position = { 1 } })));

            Assert.Equal(RetCode.HERO_EVOLUTION_NOT_ENOUGH_FRAGMENT, Refused(Heroes.Evolve(server, new C2SHeroEvolution { hero_template_id = 1004 })));
            // 12 shards against the 10 needed, so 2 remain afterwards.
            Give(11030001, 12);
            Assert.IsType<S2CHeroEvolution>(Heroes.Evolve(server, new C2SHeroEvolution { hero_template_id = 1004 }));
            // Others 1300 (10 shards) and 1500 (1000 gold) for the first star.
            Assert.Equal((2, 2, 7000), (hero.EvolutionGrade, Heroes.Count(account, 11030001), account.Character.Coins));
        }

        [Fact]
        public void EnchantingByHandPaysGoldUpToTheThresholdAndAutomaticallyDiamonds()
        {
            Give(10900001, 1);
            Heroes.PutUpEquip(server, new C2SPutUpEquip { hero_template_id = 1004, position = { 1 } });
            // Only slot 1 holds a piece, so enchanting slot 2 finds no equipment.
            Assert.Equal(RetCode.FUMO_EQUIP_NOT_EXIST, Refused(Heroes.FuMo(server, new C2SFuMo { hero_tpl_id = 1004, equip_position = 2 })));
            Give(11040001, 3);
            // Three stones of 10 against the first threshold 20: 20 points paid at 10 gold each.
            S2CFuMo byHand = Assert.IsType<S2CFuMo>(Heroes.FuMo(server, new C2SFuMo { hero_tpl_id = 1004, equip_position = 1, cost_items = { new ProtoItemInfo { template_id = 11040001, count = 3 } } }));
            // Grade 1 is reached with no progress left over; 10000 - 200 = 9800 coins.
            Assert.Equal((1, 0, 9800), (byHand.equip_info.fumo_grade, byHand.equip_info.fumo_progress, account.Character.Coins));
            // The second threshold 40 at 0.5 diamond a point.
            S2CFumoAuto auto = Assert.IsType<S2CFumoAuto>(Heroes.FumoAuto(server, new C2SFumoAuto { hero_tpl_id = 1004, equip_position = 1 }));
            // No stones are given here: 40 points at 0.5 diamond cost 20, so 100 - 20 = 80.
            Assert.Equal((2, 80), (auto.equip_info.fumo_grade, account.Character.Diamond));
        }

        [Fact]
        public void SkillsCostAPointAndGoldAndPointsAreBoughtOnlyWhenNoneAreLeft()
        {
            // The hero is set to level 3 before its skill is raised twice, to level 3, after which
            // a further raise is refused.
            hero.Level = 3;
            // The character still holds its starting points, so buying more is refused.
            Assert.Equal(RetCode.HERO_SKILL_NOT_ZERO, Refused(Heroes.BuySkillPoint(server)));
            S2CUpgradeHeroSkill up = Assert.IsType<S2CUpgradeHeroSkill>(Heroes.UpgradeSkill(server, new C2SUpgradeHeroSkill { hero_template_id = 1004, skill_index = 0 }));
            // Exp row 1's skill_money; ten points to start with (VIP 0).
            Assert.Equal((2, 9, 9900), (up.skill_level, up.skill_point, account.Character.Coins));
            Assert.IsType<S2CUpgradeHeroSkill>(Heroes.UpgradeSkill(server, new C2SUpgradeHeroSkill { hero_template_id = 1004, skill_index = 0 }));
            Assert.Equal(RetCode.HERO_SKILL_UPGRADE_LEVEL_MAX, Refused(Heroes.UpgradeSkill(server, new C2SUpgradeHeroSkill { hero_template_id = 1004, skill_index = 0 })));
            // Index 0 is accepted but index 2 is not one of the hero's skills.
            Assert.Equal(RetCode.HERO_SKILL_UPGRADE_SKILL_INDEX_ERROR, Refused(Heroes.UpgradeSkill(server, new C2SUpgradeHeroSkill { hero_template_id = 1004, skill_index = 2 })));
            // Emptying the points is what allows the purchase below.
            account.Character.SkillPoint = 0;
            S2CBuySkillPoint bought = Assert.IsType<S2CBuySkillPoint>(Heroes.BuySkillPoint(server));
            // VIP 0: sk_points 10 for the first cost of skill_d "50|1-100|2".
            Assert.Equal((10, 1, 50), (bought.skill_point, bought.today_buy_count, account.Character.Diamond));
        }

        [Fact]
        public void RunesOpenWithHammersAndThreeOfAQualityFuseIntoTheNext()
        {
            // Slot 3 starts locked: placing a rune there is refused, and so is unlocking it
            // without the hammer item.
            Assert.Equal(RetCode.RUNE_POSITION_NOT_OPEN, Refused(Heroes.PutupRune(server, new C2SPutupRune { hero_id = 1004, position = 3, rune_template_id = 11500001 })));
            Assert.Equal(RetCode.ITEM_COUNT_NOT_ENOUGH, Refused(Heroes.UnlockRune(server, new C2SUnlockRune { hero_id = 1004, position = 3 })));
            Give(11170001, 1);
            Assert.IsType<S2CUnlockRune>(Heroes.UnlockRune(server, new C2SUnlockRune { hero_id = 1004, position = 3 }));
            // Four runes: one is worn, which leaves three for the fusion.
            Give(11500001, 4);
            Assert.IsType<S2CPutupRune>(Heroes.PutupRune(server, new C2SPutupRune { hero_id = 1004, position = 3, rune_template_id = 11500001 }));
            // Heroes.Info builds the hero's reply view; it should list exactly the one rune worn.
            Assert.Equal(11500001, Heroes.Info(hero).rune_info_bean.Single().rune_template_id);

            // A count of 2 is refused; the fusion takes three runes of the quality.
            Assert.Equal(RetCode.RUNE_COMBINE_COUNT_ERROR, Refused(Heroes.RuneCombine(server, new C2SRuneCombie { target_quality = 1, rune_item = { new ProtoItemInfo { template_id = 11500001, count = 2 } } })));
            S2CRuneCombie fused = Assert.IsType<S2CRuneCombie>(Heroes.RuneCombine(server, new C2SRuneCombie { target_quality = 1, rune_item = { new ProtoItemInfo { template_id = 11500001, count = 3 } } }));
            Assert.True(fused.is_success);
            // All three were consumed and one rune of the next quality was added.
            Assert.Equal((11500011, 0, 1), (fused.new_rune_id, Heroes.Count(account, 11500001), Heroes.Count(account, 11500011)));
        }

        [Fact]
        public void SynthesisTakesTheHeChengMaterialsAndGold()
        {
            Give(10900001, 1);
            Give(11000001, 2);
            // With 2 of 11000001 held the recipe is refused; one more makes it succeed.
            Assert.Equal(RetCode.HECHENG_ITEM_NOT_ENOUGH, Refused(Heroes.HechengEquip(server, new C2SHechengEquip { target_template_id = 10900101, count = 1 })));
            Give(11000001, 1);
            S2CHechengEquip made = Assert.IsType<S2CHechengEquip>(Heroes.HechengEquip(server, new C2SHechengEquip { target_template_id = 10900101, count = 1 }));
            // 10000 - 500 = 9500 coins.
            Assert.Equal((10900101, 1, 9500), (made.get_item.template_id, Heroes.Count(account, 10900101), account.Character.Coins));

            // Shards for hero 1005, which the account does not own yet.
            Give(11030003, 30);
            Assert.IsType<S2CHechengHero>(Heroes.HechengHero(server, new C2SHechengHero { hero_template_id = 1005 }));
            // Once hero 1005 is owned, synthesising it again is refused.
            Assert.Equal(RetCode.HERO_HECHENG_ALREADY_EXIST, Refused(Heroes.HechengHero(server, new C2SHechengHero { hero_template_id = 1005 })));
        }
    }
}
