using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start as a player plays it, through the launcher's commands and frame loop against the
    // server stand-in on free ports: the SDK's sign-in (or then the guest login), the server, the
    // opening battle's talk and its walk prompt, then the character name box; a refused empty
    // name, and a new character that enters the game, plays the opening battle to its end and
    // reaches the main town.
    public class StartTests : IDisposable
    {
        const float Delta = 0.05f;

        readonly Server server = Server.Start(0, 0);
        readonly StringWriter output = new StringWriter();
        readonly Launcher.Commands commands;

        public StartTests()
        {
            // A new start has no player yet (the opening asks for a name only then).
            NetData.mPlayerData = null;
            NetData.LoginPort = server.LoginPort;
            NetData.GamePort = server.GamePort;
            commands = new Launcher.Commands(output) { FixedDelta = Delta };
            Launcher.Scene.Build();
        }

        public void Dispose()
        {
            NetWorkManager.CloseSocket();
            server.Stop();
            Time.timeScale = 1f;
            EngineHost.Reset();
        }

        /// <summary>
        /// Steps frames until the condition holds; the server answers in real time, so each frame
        /// also lets a little real time pass.
        /// </summary>
        void Until(Func<bool> condition, string what, float realSeconds = 30f)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < realSeconds, "timed out waiting for " + what + "\n" + Tail());
                EngineHost.Step(Delta);
                Thread.Sleep(2);
            }
        }

        string Tail()
        {
            string text = output.ToString() + "\nstate: timeScale " + Time.timeScale + ", player " + (NetData.mPlayerData != null)
                + ", battle " + (SingletonUnity<OrcBattleManager>.Instance != null ? SingletonUnity<OrcBattleManager>.Instance.battleStatus.ToString() : "none");
            return text.Length > 4000 ? text.Substring(text.Length - 4000) : text;
        }

        static bool Active(string path)
        {
            string error;
            return Launcher.Commands.Find(path, out error) != null;
        }

        void Run(string line)
        {
            Assert.True(commands.Run(line), line + "\n" + Tail());
        }

        /// <summary>The server list that the SDK's sign-in at the start brings.</summary>
        void SignIn()
        {
            Until(() => Active("LoginPanel/ServerItem_0/serverItemButton"), "the server list");
            Run("wait 1");
        }

        /// <summary>
        /// The sign-in (the SDK's, or after it the guest login's), the server, and the opening up to
        /// the character name box.
        /// </summary>
        void PlayToTheNameBox(bool guest = false)
        {
            SignIn();
            if (guest)
            {
                game.module.user.S2CServerList sdkList = LoginPanel.Instance.S2cServerlist;
                Run("click m_pTouristLogin");
                Until(() => LoginPanel.Instance.S2cServerlist != sdkList, "the guest's server list");
                Run("wait 1");
            }
            Run("click LoginPanel/ServerItem_0/serverItemButton");
            Run("click go_DefalutLogin_EnterButton");
            // The opening's talk, a click on each line, until the prompt to move on.
            for (int line = 0; !Active("Spr_mask_bg"); line++)
            {
                Assert.True(line < 10, "the opening's talk did not end\n" + Tail());
                Until(() => Active("script_ChatArea") || Active("Spr_mask_bg"), "the opening's talk");
                // A player sees a box a frame after it is made, when its scripts have started.
                Run("wait 0.1");
                if (Active("script_ChatArea")) Run("click script_ChatArea");
            }
            Run("wait 0.1");
            Run("click Spr_mask_bg");
            Until(() => Active("module_inputName/go_CharacterConfirmButton"), "the character name box");
            Run("wait 0.1");
        }

        static string[] TipTexts()
        {
            return UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Lab_Msg").Select(l => l.text).ToArray();
        }

        [Fact]
        public void TheSdkSignInAtTheStartShowsTheServerList()
        {
            SignIn();

            Assert.DoesNotContain(TipTexts(), t => t.StartsWith("Null Key"));
            Assert.Equal(server.ServerName, JobTown.Label("LoginPanel/lastLoginServerInfoLabel"));
            Assert.NotNull(server.Account.SdkUserId);
        }

        [Fact]
        public void AnotherSdkUserIsRefusedOnTheLoginScreen()
        {
            server.Account.SdkUserId = "another user";
            Until(() => TipTexts().Length > 0, "the refusal's tip");

            Assert.Contains(TipTexts(), t => t.Contains(Locallanguage.Get(((int)lion.netty4.proto.RetCode.LOGIN_NAME_NOT_EXIST).ToString())));
            Assert.Null(LoginPanel.Instance.S2cServerlist);
        }

        [Fact]
        public void AfterTheGuestLoginAnEmptyNameIsRefusedWithTheNameTip()
        {
            PlayToTheNameBox(guest: true);
            Assert.Equal(server.Account.AccountId, PlayerPrefs.GetInt("LoginAccountId"));
            Run("type input_CharacterName");
            Run("click go_CharacterConfirmButton");
            EngineHost.Step(Delta);

            Assert.Contains(Locallanguage.Get("Guild_020"), TipTexts());
            Assert.Null(server.Account.Character);
            Assert.True(Active("module_inputName/input_CharacterName"));
        }

        [Fact]
        public void ANewCharacterPlaysTheOpeningBattleAndReachesTheMainTownWithItsNameAndHero()
        {
            PlayToTheNameBox();
            Opening.Play(Run, what => Until(what, "the opening battle"), "Aldric");

            string error;
            GameObject name = Launcher.Commands.Find("MainPanel/playerHeadContent/Lab_Name", out error);
            Until(() => name.GetComponent<UILabel>().text == "Aldric", "the character's name in the main town");
            Assert.Equal("Aldric", server.Account.Character.Name);
            GameObject level = Launcher.Commands.Find("MainPanel/playerHeadContent/Lab_Lv", out error);
            Assert.Equal(server.Account.Character.Level.ToString(), level.GetComponent<UILabel>().text);
            // The stamina the server gave the new character, out of its level's limit.
            GameObject town = Launcher.Commands.Find("MainPanel", out error);
            Assert.Contains(town.GetComponentsInChildren<UILabel>(), l => l.text.StartsWith(server.Account.Character.Strength + "/"));
            // The opening is done (the town's guide, step 1, is under way) and its hero (Guide row
            // 1's hero_reward) is the character's.
            Assert.Equal(1, server.Account.Character.NewGuideStep);
            Assert.Equal(1, NetData.mPlayerData.mGuildID);
            Assert.NotNull(GameServer.Handlers.Heroes.Find(server.Account, 1004));
        }
    }

    // The opening battle from the character name box, as a player plays it (README's commands): the
    // name, then a click on each line of the battle's talk, a tap on the enemy that each prompt
    // names (the first ambusher, then the orc master for the great skill's prompt), and the
    // hero's award, which leads to the main town.
    static class Opening
    {
        static bool Active(string path)
        {
            string error;
            return Launcher.Commands.Find(path, out error) != null;
        }

        public static void Play(Action<string> run, Action<Func<bool>> until, string name)
        {
            run("type input_CharacterName " + name);
            run("click go_CharacterConfirmButton");
            for (int step = 0; !Active("MainPanel"); step++)
            {
                Assert.True(step < 20, "the opening battle did not end");
                until(() => Active("script_ChatArea") || Active("newGuidePrefab") || Active("getHero_btn") || Active("MainPanel"));
                // A player sees a box a frame after it is made, when its scripts have started.
                run("wait 0.1");
                if (Active("script_ChatArea")) run("click script_ChatArea");
                else if (Active("getHero_btn")) run("click getHero_btn");
                else if (Active("newGuidePrefab")) run(Active("mon_orcWarrior") ? "click mon_orcWarrior" : "click mon_orcWarrior_master");
                run("wait 0.2");
            }
        }
    }

    // The opening's guide waits for taps on 3D objects (Input, Camera.ScreenPointToRay,
    // Physics.Raycast): a tap the launcher feeds is a press and a release, one frame each, and a
    // ray from the camera hits the tapped collider during them only.
    public class TapTests
    {
        [Fact]
        public void ATapPressesAndReleasesAndItsRayHitsTheTappedColliderOnly()
        {
            EngineHost.Reset();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 0f, -10f);
            GameObject target = new GameObject("target");
            target.AddComponent<BoxCollider>();
            GameObject other = new GameObject("other");
            other.AddComponent<BoxCollider>();
            other.transform.position = new Vector3(3f, 0f, 0f);

            Assert.False(new Launcher.Commands(new StringWriter()).Run("click other/missing"));
            Assert.True(new Launcher.Commands(new StringWriter()).Run("click target"));
            Assert.Equal(0, Input.touchCount);

            EngineHost.Step(0.05f);
            Assert.Equal(1, Input.touchCount);
            Assert.Equal(TouchPhase.Began, Input.GetTouch(0).phase);
            Assert.True(Input.GetMouseButtonDown(0));
            RaycastHit hit;
            Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100));
            Assert.Same(target, hit.collider.gameObject);
            Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 5));

            EngineHost.Step(0.05f);
            Assert.Equal(TouchPhase.Ended, Input.GetTouch(0).phase);
            Assert.True(Input.GetMouseButtonUp(0));

            EngineHost.Step(0.05f);
            Assert.Equal(0, Input.touchCount);
            Assert.False(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100));
            EngineHost.Reset();
        }
    }
}
