/*
 * Checks the bag's sale and stamina-potion rules by calling the Bag handlers directly, with no
 * client. Each test gets a server whose level-5 character has 10 stamina, with 5 ore and 3 stamina
 * potions held. Refused unwraps the RetCode of a Failure reply.
 */
using System;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The bag's rules on the server stand-in, by the Items rows: ore 11130001 (price 20), stamina
    // potion 11050001 (type 12, value 30), hero exp potion 11050012 (type 5).
    public class BagTests : IDisposable
    {
        const int Ore = 11130001, Potion = 11050001, ExpPotion = 11050012;
        readonly Server server = Server.Start(0, 0);
        readonly Account account;

        public BagTests()
        {
            account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Strength = 10, StrengthTime = Stamina.Now() };
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = Ore, Count = 5 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = Potion, Count = 3 });
        }

        public void Dispose() => server.Dispose();

        static RetCode Refused(object reply) => Assert.IsType<Failure>(reply).RetCode;

        /// <summary>
        /// The template id is sent as the item id, and the handler also gets that template's Items
        /// row.
        /// </summary>
        object Use(int template, int count) => Bag.UseStaminaPotion(server, new C2SUseItem { item_id = template, item_count = count }, server.Tables.Row("Items", template));

        [Fact]
        public void ASaleTakesUpToTheCountHeldAndPaysTheRowsPriceForEach()
        {
            // Six is more than the five held, and a count of zero is refused with the same code.
            Assert.Equal(RetCode.ITEM_COUNT_NOT_ENOUGH, Refused(Bag.Sell(server, new C2SSellItem { item_template_id = Ore, item_count = 6 })));
            Assert.Equal(RetCode.ITEM_COUNT_NOT_ENOUGH, Refused(Bag.Sell(server, new C2SSellItem { item_template_id = Ore, item_count = 0 })));
            // No exp potion is held, so the sale is refused for a missing item rather than a short
            // count.
            Assert.Equal(RetCode.ITEM_NOT_EXIST, Refused(Bag.Sell(server, new C2SSellItem { item_template_id = ExpPotion, item_count = 1 })));
            Assert.Equal(0, account.Character.Coins);

            // Five ore at price 20 gives 5 × 20 = 100 coins, and the stack is gone.
            Assert.Same(Server.Ack, Bag.Sell(server, new C2SSellItem { item_template_id = Ore, item_count = 5 }));
            Assert.Equal(100, account.Character.Coins);
            Assert.Equal(0, Heroes.Count(account, Ore));
        }

        [Fact]
        public void AStaminaPotionGivesItsValueForEachUsedEvenPastTheLimit()
        {
            Assert.Equal(RetCode.ITEM_COUNT_NOT_ENOUGH, Refused(Use(Potion, 4)));
            // Two potions of value 30 raise 10 to 70, leaving one of the three.
            Assert.IsType<S2CUseItem>(Use(Potion, 2));
            Assert.Equal(70, account.Character.Strength);
            Assert.Equal(1, Heroes.Count(account, Potion));
            // At 200, one more potion still adds its full 30, giving 230 with no cap applied.
            account.Character.Strength = 200;
            Assert.IsType<S2CUseItem>(Use(Potion, 1));
            Assert.Equal(230, account.Character.Strength);
        }
    }
}
