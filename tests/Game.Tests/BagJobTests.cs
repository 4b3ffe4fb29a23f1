using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using GameServer;
using game.module.question;
using game.module.user;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The bag job in the launcher's loop against the server stand-in: the main town's bag button,
    // an item's detail, selling some ore and using the stamina potions, all by clicks; counts,
    // coins and stamina follow the Items rows (ore 11130001 at price 20, potion 11050001 of value
    // 30). The client talks to the server on its own game socket. The login screens do not reach
    // the game server yet, so the start's part is played here: the client enters with the
    // account's session, and the reconnect that NetDelayPanel's coroutines would make after
    // S2CEnterGame is made as they would make it.
    public class BagJobTests : IDisposable
    {
        const int Ore = 11130001, Potion = 11050001;
        readonly Server server = Server.Start(0, 0);
        readonly StringWriter log = new StringWriter();
        readonly TextWriter output;
        readonly Launcher.Commands commands;

        public BagJobTests()
        {
            output = TextWriter.Synchronized(log);
            commands = new Launcher.Commands(output) { FixedDelta = 0.05f };
            EngineHost.Reset();
            // The game adds its listeners once a process (GameManager's Awake): a scene built
            // again in this process would send each request twice and run each push twice. The
            // requests that earlier tests left in the client's resend queue, and the screens in
            // its way back, are not this game's.
            foreach (Type messenger in new[] { typeof(Messenger), typeof(Messenger<object>), typeof(Messenger<C2SSellItem>), typeof(Messenger<C2SUseItem>), typeof(Messenger<PropertyType>) })
                ((IDictionary)messenger.GetField("eventTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            NetWorkManager.needResendGameMessageDictionary.Clear();
            Singleton<BacktrackManager>.Instance.ClearStack();
            Account account = server.Account;
            server.Log = output;
            account.SessionId = 7;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Strength = 130, NewGuideStep = -1 };
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = Ore, Count = 5 });
            account.Items.Add(new Item { Id = account.NewId(), TemplateId = Potion, Count = 3 });
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            Launcher.Scene.Build();
            commands.Run("wait 1");
        }

        public void Dispose()
        {
            // The server closes first, so that the client's receiving thread ends on its own.
            server.Stop();
            Until(() => !NetWorkManager.GameConnected);
        }

        void EnterTown()
        {
            NetData.mLoginInfo.session_id = 7;
            NetData.mLoginInfo.curGameServerInfo = new S2CServerList.ServerInfoBean { id = Server.GameServerId, ip_addr = Server.Address, port = server.GamePort };
            NetWorkManager.InitGameSocket();
            Until(() => NetWorkManager.GameConnected);
            Messenger.Invoke(ClientNetEvent.C2SEnterGame.ToString());
            Until(() => server.Account.InGameSessionId != 0 && NetDelayPanel.Instance.inGameSessionID == server.Account.InGameSessionId && !NetWorkManager.GameConnected);
            NetWorkManager.InitGameSocket();
            Until(() => NetWorkManager.GameConnected);
            Messenger<C2SDownlineReconnect>.Invoke(ClientNetEvent.C2SDownlineReconnect.ToString(), new C2SDownlineReconnect { in_game_session_id = NetDelayPanel.Instance.inGameSessionID });
            NetWorkManager.ResendLastGameMassage();
            Until(() => Launcher.Commands.Find("bag_btn", out _) != null && NetData.mPlayerData.list_Bags.Count == server.Account.Items.Count);
        }

        /// <summary>Runs frames until the replies have come (at most 10 s of real time).</summary>
        void Until(Func<bool> done, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 10, "no reply from the server stand-in (line " + line + ")\n" + log);
                EngineHost.Step(0.05f);
                Thread.Sleep(5);
            }
        }

        void Click(string path) => Assert.True(commands.Run("click " + path), log.ToString());

        string Label(string path)
        {
            GameObject go = Launcher.Commands.Find(path, out string error);
            Assert.True(go != null, error + "\n" + log);
            return go.GetComponent<UILabel>().text;
        }

        /// <summary>The main town's top bar: 0 coins, 1 diamonds, 2 stamina.</summary>
        static string TopBar(int index) => Launcher.Commands.Find("TopTabPanel/Grid_Tab", out _).transform.GetChild(index).Find("Lbl_Num").GetComponent<UILabel>().text;

        [Fact]
        public void SellingAndUsingFromTheBagChangeCountsCoinsAndStaminaByTheItemsRows()
        {
            EnterTown();
            Click("bag_btn");
            commands.Run("wait 0.5");
            Assert.Equal("5", Label("guide_item/Lab_Num"));
            Assert.Equal("3", Label("water_item/Lab_Num"));

            Click("guide_item");
            Assert.Equal("Iron Ore", Label("itemDetail/Lab_Name"));
            Assert.Equal("20", Label("itemDetail/Lab_Price"));
            Click("itemDetail/Btn_Custom0");
            commands.Run("wait 0.2");
            // Plus stops at the stack's 5: then it is grey and takes no click.
            for (int i = 0; i < 4; i++)
                Click("SellContent/Btn_Plus");
            Assert.False(commands.Run("click SellContent/Btn_Plus"));
            Assert.Equal("[FFFFFF]5", Label("SellContent/Lab_SellNum"));
            Click("SellContent/Btn_Minus");
            Click("SellContent/Btn_Minus");
            Assert.Equal("60", Label("SellContent/Lab_Harvest"));
            Click("SellContent/Btn_Sell");
            Until(() => Label("guide_item/Lab_Num") == "2");
            Assert.Equal("60", TopBar(0));
            Assert.Equal(60, server.Account.Character.Coins);

            // 130 + 30 passes TiliMaxLimit (Others 1643: 150), so the bag asks first; Cancel uses nothing.
            Click("water_item");
            Assert.Equal("Stamina Potion", Label("itemDetail/Lab_Name"));
            Assert.Equal("Use", Label("itemDetail/Lbl_Custom1"));
            Click("using_btn");
            commands.Run("wait 0.2");
            Click("AlertPanel/Btn_Cancel");
            commands.Run("wait 0.5");
            Assert.Equal("3", Label("water_item/Lab_Num"));
            Click("using_btn");
            commands.Run("wait 0.2");
            Click("AlertPanel/Btn_Ok");
            // The whole stack: 130 + 3 x 30.
            Until(() => Launcher.Commands.Find("water_item", out _) == null);
            Assert.StartsWith("220/", TopBar(2));
            Assert.Equal(220, server.Account.Character.Strength);
        }
    }
}
