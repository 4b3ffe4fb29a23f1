using System;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using game.module.setting;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The settings job in the launcher's loop against the server stand-in: a setting switched in
    // the option panel is kept on the character and comes back with the next entry to the game.
    public class SettingsJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        JobTown town;

        public SettingsJobTests()
        {
            server.Account.Character = new Character { Id = server.Account.NewId(), Name = "tester", Diamond = 150, StrengthTime = Stamina.Now() };
            town = Enter();
        }

        // A new login: the scene built again and the game entered, the pushes (the settings list
        // among them) handed to the client.
        JobTown Enter()
        {
            JobTown entered = new JobTown(server, true);
            entered.Loopback<C2SSettingUpdate>(ClientNetEvent.C2SSettingUpdate);
            entered.Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 });
            entered.Run("wait 0.5");
            return entered;
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void ASettingStaysChangedAfterANewLogin()
        {
            Singleton<GameStatus>.Instance.Go(PartType.Setting); // as the function bar's setting button goes
            town.Run("wait 0.5", "click OptionPanel/Btn_On1", "wait 1");
            Assert.Equal(0, server.Account.Character.Settings[1]);
            Assert.NotNull(Launcher.Commands.Find("OptionPanel/Btn_Off1", out string _));
            town.Dispose();
            town = Enter();
            SetValue music = Singleton<OptionCore>.Instance.s2CSettingList.setValue.Find(v => v.type == 1);
            Assert.Equal(0, music.value);
            Singleton<GameStatus>.Instance.Go(PartType.Setting);
            town.Run("wait 0.5");
            Assert.NotNull(Launcher.Commands.Find("OptionPanel/Btn_Off1", out string _));
            Assert.Null(Launcher.Commands.Find("OptionPanel/Btn_On1", out string _)); // hidden: off shows
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void TheServerRefusesAnEmptyNameAndARenameWithoutDiamonds()
        {
            Character ch = server.Account.Character;
            Assert.Equal(RetCode.NAME_INVALID, ((Failure)Settings.ChangeName(ch, new C2SChangeName { name = "  " })).RetCode);
            Assert.IsType<S2CChangeName>(Settings.ChangeName(ch, new C2SChangeName { name = " hero " }));
            Assert.Equal("hero", ch.Name);
            Assert.Equal(50, ch.Diamond);
            Assert.Equal(RetCode.CHANGE_NAME_DIAMOND_NOT_ENOUGH, ((Failure)Settings.ChangeName(ch, new C2SChangeName { name = "other" })).RetCode);
            Assert.Equal("hero", ch.Name);
            Assert.Equal(RetCode.BAD_REQUEST_PROTO, ((Failure)Settings.Update(ch, new C2SSettingUpdate { type = 9, value = 0 })).RetCode);
            Assert.Equal(8, Settings.List(ch).setValue.Count);
        }
    }
}
