using System;
using System.Linq;
using game.module.store;
using GameServer;
using lion.netty4.proto;
using UnityEngine;
using Xunit;
using static Game.Tests.JobTown;
using ShopRules = GameServer.Handlers.Shop;

namespace Game.Tests
{
    // The shops: the normal shop opened from the main town, its goods bought by clicks
    // (a bought site is marked sold), with ShopNet's requests on a game socket to the server
    // stand-in; the rule tests ask the server stand-in's shop rules directly.
    public class ShopTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        JobTown town;

        public ShopTests()
        {
            // The 100 diamonds are what the refresh prices are counted down from: 100 minus 20 is
            // 80, and minus 50 more is 30.
            server.Account.Character = new Character { Id = 1, Name = "Tester", Coins = 60, Diamond = 100 };
        }

        /// <summary>
        /// Runs after every test, including rule tests that never call Town, so town can still be
        /// null here.
        /// </summary>
        public void Dispose()
        {
            town?.Dispose();
            server.Dispose();
            // ShopRules.Now is static, so a clock frozen by one test would otherwise carry into
            // later tests.
            ShopRules.Now = () => DateTime.UtcNow;
        }

        /// <summary>
        /// Must run before any town.Run, since the shop requests reach the server only through
        /// these loopbacks.
        /// </summary>
        void Town()
        {
            town = new JobTown(server, true);
            // The client's cached gold and diamonds start equal to the character's 60 coins and
            // 100 diamonds; a test that changes the coins must copy them here too.
            NetData.mPlayerData = new PlayerData { mLevel = 1, mIcon = "1201", mGold = 60, mDiamond = 100 };
            town.Loopback<C2SListStore>(ClientNetEvent.C2SListStore);
            town.Loopback<C2SListQuartermaster>(ClientNetEvent.C2SListQuartermaster);
            town.Loopback<C2SStoreBuyItem>(ClientNetEvent.C2SStoreBuyItem);
            town.Loopback<C2SRefreshStore>(ClientNetEvent.C2SRefreshStore);
            town.Loopback<C2SStoreCd>(ClientNetEvent.C2SStoreCd);
        }

        /// <summary>
        /// Grid indexes count from zero, so grid 3 is site 4, and a null result means the sold mark
        /// is hidden.
        /// </summary>
        static GameObject Sold(int grid)
        {
            string error;   // (an inactive object is not found)
            return Launcher.Commands.Find("ShopNormalGrid(Clone)_" + grid + "/Obj_Purchased", out error);
        }

        [Fact]
        public void ABoughtItemIsMarkedSoldAndOneOutOfReachIsNotAskedFor()
        {
            // The gold holds site 4's price and not site 1's after it.
            var goods = ShopRules.List(server, new[] { 1 }, 1)[0].storeItemMsg;
            // left is one coin short of site 1's price: if site 1 costs 30, left is 29, so after
            // buying site 4 the coins cannot reach site 1.
            int left = goods[0].item_cost - 1;
            server.Account.Character.Coins = goods[3].item_cost + left;
            Town();
            // Keeps the client's gold equal to the server's coins, so the grid's own price check
            // sees the same sum.
            NetData.mPlayerData.mGold = server.Account.Character.Coins;
            town.Run("click Lobby" + (int)PartType.Shop, "wait 0.5", "click ShopNormalGrid(Clone)_3", "wait 0.3",
                "click BuyContent(Clone)/Btn_Custom0", "wait 0.5");
            Assert.NotNull(Sold(3));   // the sold mark shows
            Assert.Null(Sold(0));
            // The client's cached list for store 1 is updated from the buy reply, not only the
            // grid's mark.
            Assert.Equal(1, Singleton<ShopCore>.Instance.GetListStore(1).storeItemMsg[3].is_sold);
            Assert.Equal(left, server.Account.Character.Coins);
            Assert.Equal(left, NetData.mPlayerData.mGold);
            Assert.Equal(goods[3].item_cnt, server.Account.Items.Single(i => i.TemplateId == goods[3].item_id).Count);

            // Site 1 costs more than is left: the grid alerts and asks the server nothing.
            town.Run("click ShopNormalGrid(Clone)_0", "wait 0.3", "click AlertPanel(Clone)/Btn_Ok", "wait 0.2");
            Assert.Null(Sold(0));
            Assert.Equal(left, server.Account.Character.Coins);

            // The Black store's tab is shut below VIP 5; a refresh (20 diamonds) draws new goods.
            town.Run("click tabMenu/parent/modelTabMenu#2", "wait 0.2");
            Assert.False(Tab(2).IsSelected);
            town.Run("click ShopNormalPanel/Btn_Refresh", "wait 0.5");
            Assert.Null(Sold(3));
            // The first refresh takes 20 of the 100 diamonds.
            Assert.Equal(80, server.Account.Character.Diamond);
            Assert.Contains("]2[-]", Label("ShopNormalPanel/Lab_BtnName")); // refreshes left: 2 of 3
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void ABlackStoreAWinOpensCountsDownAndIsAskedAgainWhenItRunsOut()
        {
            DateTime now = new DateTime(2026, 12, 14, 12, 0, 0);
            ShopRules.Now = () => now;
            // Opened at the frozen clock; the 3598 s added next leave 2 s of the 3600.
            ShopRules.OpenAfterWin(server);   // open for Others 1614's 3600 s below VIP 5
            now = now.AddSeconds(3598);
            Town();
            town.Run("click Lobby" + (int)PartType.Shop, "wait 0.5", "click tabMenu/parent/modelTabMenu#2", "wait 0.7");
            Assert.True(Tab(2).IsSelected);
            Assert.Contains("0:0:1", Label("ShopNormalPanel/Lab_Desc"));
            // Moving the clock to the full 3600 s lets the next countdown request find the store
            // closed.
            now = now.AddSeconds(2);
            town.Run("wait 1");   // the countdown runs out: C2SStoreCd finds the store shut
            Assert.Equal(0, Singleton<ShopCore>.Instance.GetListStore(2).is_open);
            Assert.Empty(town.Refused);
        }

        static TabMenuBase Tab(int n)
        {
            return Launcher.Commands.Find("tabMenu/parent/modelTabMenu#" + n, out string _).GetComponent<TabMenuBase>();
        }

        [Fact]
        public void TheQuartermasterListsItsStoresByTab()
        {
            Town();
            town.Run("click Lobby" + (int)PartType.Quartermaster, "wait 0.5");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<ShopQuartermasterPanel>());
            foreach (int type in new[] { 4, 5, 6 })
                Assert.Equal(ShopRules.Sites, Singleton<ShopCore>.Instance.GetListStore(type).storeItemMsg.Count);
            // Its tabs: the arena's first, then the sky tower's.
            Assert.True(Tab(1).IsSelected);
            town.Run("click tabMenu/parent/modelTabMenu#2", "wait 0.2");
            Assert.True(Tab(2).IsSelected);
        }

        /// <summary>
        /// Fails the test unless the reply is a Failure, and returns its code for comparison.
        /// </summary>
        static RetCode Refused(object reply)
        {
            return Assert.IsType<Failure>(reply).RetCode;
        }

        [Fact]
        public void BuyingIsRefusedWhenSoldClosedOrShortOfMoney()
        {
            var goods = ShopRules.List(server, new[] { 1 }, 1)[0].storeItemMsg;
            // Coins exactly equal to site 1's price, so the buy leaves 0 and site 2 is then short
            // of money.
            server.Account.Character.Coins = goods[0].item_cost;
            // Request sites count from one: site 1 is goods[0], and site 9 lies beyond the goods.
            Assert.IsType<S2CStoreBuyItem>(ShopRules.Buy(server, new C2SStoreBuyItem { store_type = 1, site = 1 }));
            Assert.Equal(0, server.Account.Character.Coins);
            Assert.Equal(RetCode.STORE_ALREADY_BUY, Refused(ShopRules.Buy(server, new C2SStoreBuyItem { store_type = 1, site = 1 })));
            Assert.Equal(RetCode.STORE_MONEY_LACK, Refused(ShopRules.Buy(server, new C2SStoreBuyItem { store_type = 1, site = 2 })));
            Assert.Equal(RetCode.STORE_PARAM_ERROR, Refused(ShopRules.Buy(server, new C2SStoreBuyItem { store_type = 1, site = 9 })));
            // The Black store opens at VIP 5 (Others 1612).
            Assert.Equal(RetCode.STORE_STORE_IS_CLOSE, Refused(ShopRules.Buy(server, new C2SStoreBuyItem { store_type = 2, site = 1 })));
            server.Account.Character.Vip = 5;
            // With VIP 5 the same black store that was refused as closed now reports is_open 1.
            Assert.Equal(1, Assert.IsType<S2CStoreCd>(ShopRules.Cd(server, new C2SStoreCd { store_type = 2 })).is_open);
        }

        [Fact]
        public void RefreshesCostTheVipRowsPricesUntilNoneAreLeft()
        {
            // VIP 0's shop: "20|1-50|2", three refreshes at 20, 50 and 50 diamonds.
            var first = ShopRules.List(server, new[] { 1 }, 1)[0].storeItemMsg.Select(g => g.item_id).ToList();
            // refresh_cnt is the number of refreshes left after this one: 3 at VIP 0, so 2 here.
            S2CRefreshStore refreshed = Assert.IsType<S2CRefreshStore>(ShopRules.Refresh(server, new C2SRefreshStore { store_type = 1 }));
            Assert.Equal(2, refreshed.refresh_cnt);
            Assert.Equal(80, server.Account.Character.Diamond);
            Assert.NotEqual(first, refreshed.storeItemMsg.Select(g => g.item_id).ToList());
            Assert.IsType<S2CRefreshStore>(ShopRules.Refresh(server, new C2SRefreshStore { store_type = 1 }));
            Assert.Equal(30, server.Account.Character.Diamond);
            // 30 diamonds fall short of the second 50; the refused refresh still leaves one.
            Assert.Equal(RetCode.DIAMOND_NOT_ENOUGH, Refused(ShopRules.Refresh(server, new C2SRefreshStore { store_type = 1 })));
            server.Account.Character.Diamond = 50;
            // With exactly 50 diamonds the last refresh goes through and leaves none.
            Assert.Equal(0, Assert.IsType<S2CRefreshStore>(ShopRules.Refresh(server, new C2SRefreshStore { store_type = 1 })).refresh_cnt);
            Assert.Equal(RetCode.STORE_REFRESH_CNT_LACK, Refused(ShopRules.Refresh(server, new C2SRefreshStore { store_type = 1 })));
        }
    }
}
