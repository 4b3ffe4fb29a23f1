using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.gm;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The GM panel in the launcher's loop against the server stand-in: each line of its input is a
    // command (C2SGmCmd) that the server carries out on the account; the reply's code shows as a
    // float tip (执行成功! or the error code).
    public class GmJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public GmJobTests()
        {
            server.Account.Character = new Character { Id = server.Account.NewId(), Name = "tester", Coins = 100, Diamond = 10, StrengthTime = Stamina.Now() };
            Launcher.Scene.GM = true; // a GM build
            town = new JobTown(server, true);
            // The panel hands each line to NetLogicCenter as a string; it sends it in a C2SGmCmd.
            town.Listen<string>(ClientNetEvent.C2SGmCmd, cmd => town.Ask(ClientNetEvent.C2SGmCmd, new C2SGmCmd { cmd = cmd }));
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1, mGold = ch.Coins, mDiamond = ch.Diamond };
        }

        public void Dispose()
        {
            Launcher.Scene.GM = false;
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void TheGmPanelsCommandsChangeTheAccount()
        {
            town.Run("tap 5 300", "wait 0.5"); // a tap at the screen's left edge
            foreach (string command in new[] { "coin 500", "diamond 20", "item 2001 3" })
                town.Run("type GmPanel/lbl_ContentInput " + command, "click GmPanel/objSend", "wait 0.5");
            Character ch = server.Account.Character;
            Assert.Equal(600, ch.Coins);
            Assert.Equal(30, ch.Diamond);
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2001).Count);
            Assert.Equal(600, NetData.mPlayerData.mGold); // the pushes land in the client's data
            Assert.Equal(30, NetData.mPlayerData.mDiamond);
            Assert.Contains("[ffff00]执行成功![-]", Tips());
            Assert.Empty(town.Refused);
            Assert.Equal(string.Empty, JobTown.Label("GmPanel/lbl_ContentInput"));
            // A command the server doesn't know: the panel shows its error code.
            town.Run("type GmPanel/lbl_ContentInput fly 1", "click GmPanel/objSend", "wait 0.5");
            Assert.Contains("[ffff00]GM 命令错误，错误代码：" + (int)RetCode.METHOD_NOT_FOUND + "[-]", Tips());
            Assert.Equal(600, ch.Coins);
        }

        [Fact]
        public void TheServerRefusesWhatDoesntFitACommand()
        {
            List<object> pushes = new List<object>();
            Func<string, int> run = cmd => Gm.Run(server, pushes.Add, cmd).ret_code;
            Assert.Equal((int)RetCode.BAD_REQUEST_PROTO, run("coin many"));
            Assert.Equal((int)RetCode.BAD_REQUEST_PROTO, run("item 999 1")); // no such Items row
            Assert.Equal((int)RetCode.BAD_REQUEST_PROTO, run("removehero 1001")); // not owned
            Assert.Empty(pushes);
            Assert.Equal(0, run("hero 1001"));
            Assert.Equal(0, run("hero 1001")); // owned once only
            Assert.Single(server.Account.Heroes, h => h.TemplateId == 1001);
            Assert.Equal(0, run("removehero 1001"));
            Assert.Empty(server.Account.Heroes);
            Assert.Equal(0, run("diamond -50")); // never below nothing
            Assert.Equal(0, server.Account.Character.Diamond);
        }

        static IEnumerable<string> Tips() => UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Lab_Msg" && l.gameObject.activeInHierarchy).Select(l => l.text);
    }
}
