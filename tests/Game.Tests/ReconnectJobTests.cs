using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using GameServer;
using game.module.question;
using Xunit;

namespace Game.Tests
{
    // Reconnecting after a dropped connection, in the launcher's loop against the server stand-in,
    // on the client's own game socket: after the character enters the game the client drops its
    // sockets, and its first request brings it back (NetDelayPanel, C2SDownlineReconnect, the
    // resend table); when the server drops the socket again, a request sent while down shows the
    // delay panel and is answered once after the reconnect.
    public class ReconnectJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly ServerLog log = new ServerLog();
        readonly JobTown town;

        public ReconnectJobTests()
        {
            server.Log = log;
            town = Enter(server);
        }

        /// <summary>
        /// The town entered with a new character, the client's own game socket to come: the enter
        /// reply and its pushes (the session id, the settings) land in the client, which then
        /// drops its sockets as after any entry.
        /// </summary>
        internal static JobTown Enter(Server server)
        {
            server.Account.Character = new Character { Id = server.Account.NewId(), Name = "tester", StrengthTime = Stamina.Now() };
            JobTown town = new JobTown(server, true);
            NetWorkManager.isLoginOrGame = 1; // the game socket's phase, which JobTown's socket stood in for
            town.Ask(ClientNetEvent.C2SEnterGame, new C2SEnterGame { session_id = 7 });
            town.Run("wait 0.5");
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            town.Run("wait 0.5");
            return town;
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        int Received(string request)
        {
            return Regex.Matches(log.ToString(), "<- " + request + "\\b").Count;
        }

        void Until(Func<bool> done) => Until(town, done, () => log.ToString());

        // Frames of game time, with a little real time for the sockets, until the condition holds.
        internal static void Until(JobTown town, Func<bool> done, Func<string> log, float seconds = 30)
        {
            for (float t = 0; !done(); t += 0.05f)
            {
                Assert.True(t < seconds, "timed out; the server: " + log() + string.Join("\n", UnityEngine.EngineHost.Exceptions));
                town.Run("wait 0.05");
                Thread.Sleep(5);
            }
        }

        internal static bool Shown(string path) => Launcher.Commands.Find(path, out string _) != null;

        /// <summary>
        /// The town's first requests bring the client back after its enter-game close (the
        /// activities' panel that they open closed by the town again).
        /// </summary>
        internal static void Reconnected(JobTown town, Func<string> log)
        {
            Until(town, () => NetWorkManager.GameConnected && NetWorkManager.needResendGameMessageDictionary.Count == 0, log);
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            town.Run("wait 0.5");
        }

        [Fact]
        public void ARequestSentWhileDownIsAnsweredOnceAfterTheReconnect()
        {
            Reconnected(town, () => log.ToString());
            town.Run("click FunctionBtn(Clone)#3", "wait 0.5"); // the function bar's setting button
            town.Run("click OptionPanel/Btn_On1");
            Until(() => Shown("OptionPanel/Btn_Off1"));

            server.DropGame();
            Thread.Sleep(50);
            // Tapped twice while down: the resend table keeps the latest of a code only.
            town.Run("click OptionPanel/Btn_On2", "wait 0.6", "click OptionPanel/Btn_On2", "wait 0.6");
            Assert.True(Shown("NetDelayPanel/gameObject_NetworkParentNode"));
            Assert.True(Shown("OptionPanel/Btn_On2"));
            Until(() => Shown("OptionPanel/Btn_Off2"));
            town.Run("wait 1");
            Assert.Equal(2, Received("C2SDownlineReconnect"));
            Assert.Equal(2, Received("C2SSettingUpdate"));
            Assert.Equal(0, server.Account.Character.Settings[2]);
            Assert.False(Shown("NetDelayPanel/gameObject_NetworkParentNode"));
            Assert.Empty(NetWorkManager.needResendGameMessageDictionary);
        }

        [Fact]
        public void AReconnectToASessionTheServerNoLongerKeepsShowsTheAnomaly()
        {
            server.Account.InGameSessionId = server.Account.NewSession(); // the character entered again elsewhere
            Singleton<GameStatus>.Instance.Go(PartType.Setting);
            town.Run("wait 0.5", "click OptionPanel/Btn_On1");
            Until(() => Shown("NetDelayPanel/gameObject_NetworkAnomalyNode"));
            Assert.Equal(0, Received("C2SSettingUpdate"));
            Assert.True(Shown("OptionPanel/Btn_On1"));
            // Its button (wired in the prefab) gives up and goes back to the login, to log in again.
            town.Run("click NetDelayPanel/gameObject_NetworkAnomalyNode/button_Reconnect");
            Until(() => Shown("LoginPanel") && !Shown("NetDelayPanel/gameObject_NetworkParentNode")); // the login server answered
            Assert.Equal(0, NetDelayPanel.Instance.inGameSessionID);
        }
    }
}
