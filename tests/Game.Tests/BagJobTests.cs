using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The bag job from the start, in the launcher's loop against the server stand-in: the SDK's
    // sign-in, the server, a new character's name and its opening battle as a player plays them,
    // then the main town's bag button, an item's detail, selling some ore and using the stamina
    // potions, all by clicks; counts, coins and stamina follow the Items rows (ore 11130001 at
    // price 20, potion 11050001 of value 30).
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
            NetData.mPlayerData = null;
            server.Log = output;
            server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = Ore, Count = 5 });
            server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = Potion, Count = 3 });
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            commands = new Launcher.Commands(output) { FixedDelta = 0.05f };
            Launcher.Scene.Build();
        }

        public void Dispose()
        {
            // The server closes first, so that the client's receiving thread ends on its own.
            server.Stop();
            Until(() => !NetWorkManager.GameConnected);
            EngineHost.Reset();
        }

        static bool Active(string path) => Launcher.Commands.Find(path, out _) != null;

        /// <summary>The README's start: the SDK's sign-in, the server, a new character and its opening battle.</summary>
        void EnterTown()
        {
            Until(() => Active("LoginPanel/ServerItem_0/serverItemButton"));
            commands.Run("wait 1");
            Click("LoginPanel/ServerItem_0/serverItemButton");
            Click("go_DefalutLogin_EnterButton");
            for (int line = 0; !Active("Spr_mask_bg"); line++)
            {
                Assert.True(line < 10, log.ToString());
                Until(() => Active("script_ChatArea") || Active("Spr_mask_bg"));
                commands.Run("wait 0.1");
                if (Active("script_ChatArea")) Click("script_ChatArea");
            }
            commands.Run("wait 0.1");
            Click("Spr_mask_bg");
            Until(() => Active("module_inputName/go_CharacterConfirmButton"));
            commands.Run("wait 0.1");
            Opening.Play(line => Assert.True(commands.Run(line), log.ToString()), done => Until(done), "Aldric");
            Until(() => Active("bag_btn") && NetData.mPlayerData.list_Bags.Count == server.Account.Items.Count);
        }

        /// <summary>Runs frames until the replies have come (at most 30 s of real time).</summary>
        void Until(Func<bool> done, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 30, "no reply from the server stand-in (line " + line + ")\n" + log);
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

            // A new character's stamina (the Exp row of level 1) stays under TiliMaxLimit (Others
            // 1643: 150) with one potion more, so the bag uses the whole stack without asking.
            int stamina = server.Account.Character.Strength;
            Click("water_item");
            Assert.Equal("Stamina Potion", Label("itemDetail/Lab_Name"));
            Assert.Equal("Use", Label("itemDetail/Lbl_Custom1"));
            Click("using_btn");
            Until(() => Launcher.Commands.Find("water_item", out _) == null);
            Assert.StartsWith(stamina + 90 + "/", TopBar(2));
            Assert.Equal(stamina + 90, server.Account.Character.Strength);
        }
    }
}
