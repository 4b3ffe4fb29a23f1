using System;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The money tree and stamina job in the launcher's loop against the server stand-in: coin and
    // stamina bought for diamonds, each purchase priced and limited by the VIP row of level 0
    // (coin 3 a day at 10, 20, 20; sp 2 a day at 50, 100), the coin by Others 1632 and 1633.
    public class MoneyTreeJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public MoneyTreeJobTests()
        {
            server.Account.Character = new Character { Id = server.Account.NewId(), Name = "tester", Diamond = 95, Coins = 100, StrengthTime = Stamina.Now() };
            town = new JobTown(server, true);
            town.Loopback<C2SBuyCoin>(ClientNetEvent.C2SBuyCoin);
            town.Loopback<C2SBuyStrength>(ClientNetEvent.C2SBuyStrength);
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1, mDiamond = ch.Diamond };
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void BuyingCoinAtTheMoneyTreeRunsTheDailyCountDown()
        {
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            town.Run("wait 0.5", "click TopTabToMain#1/Spr_Bg", "wait 0.5"); // the top bar's coin
            Assert.Equal("(0/3)", JobTown.Label("MoneyTreePanel/Lab_Count"));
            town.Run("click MoneyTreePanel/Btn_OneTime", "wait 2");
            Assert.Equal("(1/3)", JobTown.Label("MoneyTreePanel/Lab_Count"));
            Assert.Equal(85, server.Account.Character.Diamond);
            Assert.Equal(1100, server.Account.Character.Coins);
            // Ten at once costs more than the 85 diamonds left: the panel refuses it itself, with
            // the recharge prompt.
            town.Run("click MoneyTreePanel/Btn_TenTime", "wait 1");
            Assert.NotNull(Launcher.Commands.Find("AlertPanel(Clone)/Btn_Ok", out string _));
            Assert.Equal("(1/3)", JobTown.Label("MoneyTreePanel/Lab_Count"));
            Assert.Equal(85, server.Account.Character.Diamond);
            town.Run("click AlertPanel(Clone)/Btn_Cancel", "wait 1");
            // The stamina, at the top bar's stamina: the first of the day at 50.
            town.Run("click MoneyTreePanel/Btn_Close", "wait 0.5", "click TopTabToMain#3/Spr_Bg", "wait 0.5", "click AlertPanel(Clone)/Btn_Ok", "wait 1");
            Assert.Equal(1, NetData.mPlayerData.mBuyStrengthCount);
            Assert.Equal(35, server.Account.Character.Diamond);
            Assert.Equal(Buy.StrengthBought, server.Account.Character.Strength);
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void TheServerLimitsAndPricesEachPurchase()
        {
            Character ch = server.Account.Character;
            ch.Diamond = 200;
            S2CBuyCoin coin = (S2CBuyCoin)Buy.BuyCoin(server, new C2SBuyCoin { is_ten = true });
            // Ten asked, three left: 10 + 20 + 20 diamonds, coin 1000, 1100, 1200.
            Assert.Equal(new[] { 1000, 1100, 1200 }, coin.buy_coin_ret.ConvertAll(r => r.reward_coin).ToArray());
            Assert.Equal(3, coin.count);
            Assert.Equal(150, ch.Diamond);
            Assert.Equal(RetCode.BUY_COIN_COUNT_MUCH, ((Failure)Buy.BuyCoin(server, new C2SBuyCoin())).RetCode);

            Assert.Equal(1, ((S2CBuyStrength)Buy.BuyStrength(server)).count);
            Assert.Equal(100, ch.Diamond);
            ch.Diamond = 99; // the second costs 100
            Assert.Equal(RetCode.DIAMOND_NOT_ENOUGH, ((Failure)Buy.BuyStrength(server)).RetCode);
            Assert.Equal(1, ch.BuyStrengthCount);
        }
    }
}
