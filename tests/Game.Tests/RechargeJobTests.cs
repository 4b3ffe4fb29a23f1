using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The recharge job in the launcher's loop against the server stand-in: the town's first
    // recharge button shows its items and leads to the recharge panel; a product picked is ordered
    // from the server and paid through the billing stand-in, which leaves it unpaid, so nothing is
    // credited. Only the test's own call (Payment.Paid, the billing's notice) makes it paid.
    public class RechargeJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public RechargeJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            town = new JobTown(server, true);
            town.Loopback<C2SZyGetOrderId>(ClientNetEvent.C2SZyGetOrderId);
            town.Loopback<C2SCalsariaSaveTopupTransaction>(ClientNetEvent.C2SCalsariaSaveTopupTransaction);
            NetData.mPlayerData = new PlayerData { mID = account.Character.Id, mName = "tester", mLevel = 1, mGuildID = -1 };
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            town.Run("wait 0.5");
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        static bool FirstRechargeButton() => UnityEngine.Object.FindObjectsOfType<ActivityBtn>().Any(b => b.Btn_Icon.spriteName == "FirstRecharge");

        [Fact]
        public void AnUnpaidPurchaseCreditsNothing()
        {
            Character ch = server.Account.Character;
            town.Run("click ActivityBtn(Clone)#2", "wait 0.3"); // first recharge: Others 1709's items
            Assert.Equal("20000", JobTown.Label("FirstRechargePanel/m_pGridParent/ItemBox(Clone)#3/Lab_Num"));
            town.Run("click FirstRechargePanel/Btn_Ok", "wait 0.3", "click RechargeItem_1", "wait 0.3");
            RechargeOrder order = server.Account.Orders.Single();
            Assert.Equal(order.Id, ZySDKInterface.Instance.payRequests.Last().orderID);
            Assert.Equal(600, ZySDKInterface.Instance.payRequests.Last().price); // diamond.1: 6 yuan
            Assert.Equal((0, 0, 0), (ch.Diamond, NetData.mPlayerData.mDiamond, NetData.mPlayerData.is_recharge));
            Assert.Equal("0/100", JobTown.Label("RechargePanel/diamondProportionLabel"));

            // The platform's word that it was paid is not enough: the billing has not said so.
            string paid = "{\"transactionID\":\"" + order.Id + "\",\"appPoints\":\"60\"}";
            TALNORELPayment.Instance.N2UProcessPayment(paid);
            town.Run("wait 0.3");
            Assert.Equal(new[] { RetCode.RPC_FAILED }, town.Refused);
            Assert.Equal(0, ch.Diamond);
            Assert.True(FirstRechargeButton());

            Assert.True(Payment.Paid(server, order.Id)); // the test's own call: the billing says paid
            TALNORELPayment.Instance.N2UProcessPayment(paid);
            town.Run("wait 0.5");
            Assert.Equal((60, 60, 1), (ch.Diamond, NetData.mPlayerData.mDiamond, NetData.mPlayerData.is_recharge));
            Assert.Equal("60/100", JobTown.Label("RechargePanel/diamondProportionLabel"));
            Assert.Equal("5", JobTown.Label("AwardListPanel/centerGrid/ItemBox(Clone)#1/Lab_Num")); // after the hero stone
            Assert.False(FirstRechargeButton());
            Assert.Single(town.Refused);
        }

        // The privilege pages run from VIP 1 to the table's last row, VIP 5, where the next arrow
        // hides; opened again, they start at VIP 1 with the next arrow back.
        [Fact]
        public void ThePrivilegePagesOpenedAgainAfterTheLastStartWithTheNextArrow()
        {
            town.Run("click ActivityBtn(Clone)#2", "wait 0.3", "click FirstRechargePanel/Btn_Ok", "wait 0.3", "click RechargePanel/privilegeButton", "wait 0.3");
            for (int page = 1; page <= 5; page++)
                town.Run("click RechargePanel/goToNextPrivilegDetailButton", "wait 0.1");
            Assert.Equal("VIP5", JobTown.Label("RechargePanel/currentVIPLevelBottomLabel"));
            Assert.False(town.Commands.Run("click RechargePanel/goToNextPrivilegDetailButton"));
            town.Run("click RechargePanel/rechargeButton", "wait 0.3", "click RechargePanel/privilegeButton", "wait 0.3");
            Assert.Equal("VIP1", JobTown.Label("RechargePanel/currentVIPLevelBottomLabel"));
            Assert.True(town.Commands.Run("click RechargePanel/goToNextPrivilegDetailButton"));
        }

        [Fact]
        public void TheServerPricesOrdersAndCreditsAPaidOrderOnce()
        {
            RetCode Refusal(object reply) => Assert.IsType<Failure>(reply).RetCode;
            Character ch = server.Account.Character;
            C2SZyGetOrderId ask = new C2SZyGetOrderId { productID = 3, productName = "diamond.2", money = 3000 };
            ask.money = 300; // not the table's price of 30
            Assert.Equal(RetCode.RPC_FAILED, Refusal(Payment.Order(server, ask)));
            ask.money = 3000;
            string id = ((S2CZyGetOrderId)Payment.Order(server, ask)).order_id;
            Assert.False(Payment.Paid(server, "no such order"));
            Assert.True(Payment.Paid(server, id));
            Assert.False(Payment.Paid(server, id));
            S2CCalsariaSaveTopupTransaction credit = (S2CCalsariaSaveTopupTransaction)Payment.SaveTopup(server, new C2SCalsariaSaveTopupTransaction { transaction_code = id, add_point = 99999 });
            Assert.Equal((300, 1, 300), (credit.balance, credit.vip_level, credit.vip_exp)); // VIP 1 from 100
            Assert.Equal(RetCode.RPC_FAILED, Refusal(Payment.SaveTopup(server, new C2SCalsariaSaveTopupTransaction { transaction_code = id })));
            Assert.Equal((300, 20000, 1), (ch.Diamond, ch.Coins, Heroes.Count(server.Account, 11110002)));
        }
    }
}
