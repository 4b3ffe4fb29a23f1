using System;
using System.IO;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The settings job's profile and language in the launcher's loop against the server stand-in,
    // on the client's own game socket: from the main town's head icon the character panel changes
    // the icon, and combines a head frame from its pieces and wears it; the option panel switches
    // the language.
    public class ProfileJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly StringWriter log = new StringWriter();
        readonly JobTown town;

        public ProfileJobTests()
        {
            server.Log = log;
            server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = 2101, Count = 5 }); // frame 3's pieces
            town = ReconnectJobTests.Enter(server);
            ReconnectJobTests.Reconnected(town, () => log.ToString());
        }

        public void Dispose()
        {
            PlayerPrefs.SetString("LoginGuestBind", "false"); // a bound device's guest login is refused
            town.Dispose();
            server.Stop();
        }

        static string Sprite(string path) => Launcher.Commands.Find(path, out string _).GetComponent<UISprite>().spriteName;

        void Until(Func<bool> done) => ReconnectJobTests.Until(town, done, () => log.ToString());

        [Fact]
        public void TheIconAndACombinedFrameShowInTheTown()
        {
            town.Run("click playerHeadContent/Spr_HeadIcon", "wait 0.5", "click CharacterPanel/go_ChangeIcon", "wait 0.5");
            town.Run("click CharacterIconItem(Clone)#2");
            Until(() => Sprite("playerHeadContent/Spr_HeadIcon") == "Chead_2");
            Assert.Equal("Chead_2", Sprite("CharacterPanel/spr_HeadIcon"));

            town.Run("click CharacterPanel/go_ChangeHeadIcon");
            Until(() => ReconnectJobTests.Shown("HeadIcon(Clone)#3/m_pProgress"));
            Assert.Equal("5/5", JobTown.Label("HeadIcon(Clone)#3/m_pProgress"));
            // The VIP 2 frame, worn at VIP 0: the server refuses it.
            town.Run("click HeadIcon(Clone)#2/m_pUseICon");
            Until(() => log.ToString().Contains("ret_code " + (int)RetCode.CHANGE_HEAD_FRAME_VIP_LOW));
            town.Run("click HeadIcon(Clone)#3/m_pOpenBtn");
            Until(() => Sprite("playerHeadContent/Spr_HeadFrame") == "frame_3");
            Character ch = server.Account.Character;
            Assert.Equal((2, 3), (ch.Icon, ch.HeadFrameId));
            Assert.Empty(server.Account.Items);

            Singleton<GameStatus>.Instance.Go(PartType.Setting); // as the function bar's setting button goes
            town.Run("wait 0.5", "click OptionPanel/Btn_Language", "click OptionPanel/Lbl_Thai", "wait 0.5");
            Assert.Equal(LanguageType.Thailand, Locallanguage.languageType);
            Assert.Equal((int)LanguageType.Thailand, PlayerPrefs.GetInt("PS_Language"));
        }

        [Fact]
        public void TheHeadFrameWindowOpensAfterTheCharacterPanelIsReopened()
        {
            town.Run("click playerHeadContent/Spr_HeadIcon", "wait 0.5", "click CharacterPanel/go_Close", "wait 0.5",
                "click playerHeadContent/Spr_HeadIcon", "wait 0.5", "click CharacterPanel/go_ChangeHeadIcon");
            Until(() => ReconnectJobTests.Shown("HeadIcon(Clone)#3/m_pProgress"));
        }

        [Fact]
        public void AGuestAccountIsBoundOnce()
        {
            // The sign-in SDK's answer to a QQ bind, as it sends it to LoginTypeManager: the status
            // line, then the open id (the SDK itself is native code that is not here).
            LoginTypeManager sdk = new GameObject("LoginTypeManager").AddComponent<LoginTypeManager>();
            NetData.mLoginInfo.isGuest = true;
            sdk.QQLoginType("1\nqq-42");
            Until(() => !NetData.mLoginInfo.isGuest);
            Assert.Equal("true", PlayerPrefs.GetString("LoginGuestBind"));
            sdk.QQLoginType("1\nqq-43"); // bound already: ret 1, the tip that says so
            Until(() => System.Text.RegularExpressions.Regex.Matches(log.ToString(), "-> S2CGuestBind").Count == 2);
            Assert.Equal("qq-42", server.Account.OpenId);
        }

        [Fact]
        public void TheServerKeepsToTheIconAndFrameRows()
        {
            Character ch = server.Account.Character;
            Assert.Equal(RetCode.ICON_INVALID, ((Failure)Settings.ChangeIcon(server, new C2SChangeIcon { icon_id = 9 })).RetCode);
            Assert.Equal(RetCode.ICON_INVALID, ((Failure)Settings.ChangeIcon(server, new C2SChangeIcon { icon_id = 10001 })).RetCode); // a hero not had
            Assert.Equal(RetCode.CHANGE_HEAD_FRAME_ID_INVALID, ((Failure)Settings.ChangeHeadFrame(server, new C2SChangeHeadFrame { target_frame_id = 3 })).RetCode);
            Assert.Equal(RetCode.HEAD_FRAME_NOT_EXIST, ((Failure)Settings.CombineFrame(server, new C2SCombineFrame { target_frame_id = 1 })).RetCode);
            server.Account.Items[0].Count = 4;
            Assert.Equal(RetCode.HEAD_FRAME_FRAGMENT_COMBINE_NOT_ENOUGH, ((Failure)Settings.CombineFrame(server, new C2SCombineFrame { target_frame_id = 3 })).RetCode);
            server.Account.Items[0].Count = 6;
            Assert.IsType<S2CCombineFrame>(Settings.CombineFrame(server, new C2SCombineFrame { target_frame_id = 3 }));
            Assert.Equal(1, server.Account.Items[0].Count);
            Assert.Equal(RetCode.HEAD_FRAME_COMBINE_EXIST, ((Failure)Settings.CombineFrame(server, new C2SCombineFrame { target_frame_id = 3 })).RetCode);
            Assert.IsType<S2CChangeHeadFrame>(Settings.ChangeHeadFrame(server, new C2SChangeHeadFrame { target_frame_id = 3 }));
            ch.Vip = 2;
            Assert.IsType<S2CChangeHeadFrame>(Settings.ChangeHeadFrame(server, new C2SChangeHeadFrame { target_frame_id = 2 }));
            Assert.Equal(2, ch.HeadFrameId);
        }
    }
}
