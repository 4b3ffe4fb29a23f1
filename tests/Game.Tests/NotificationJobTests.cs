using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using game.module.question;
using Xunit;

namespace Game.Tests
{
    // Notifications in the launcher's loop against the server stand-in: the local notifications
    // that the game schedules at start reach the notification stand-in, and the server's notices
    // that follow the town's C2SNotificationCd each show once in the notice banner
    // (GetHeroAllServerNoticePanel), one after another; the timers of its reply schedule the local
    // notices, which show in the lobby notice (NotificationTips) when due.
    public class NotificationJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly StringWriter log = new StringWriter();
        readonly JobTown town;

        public NotificationJobTests()
        {
            server.Log = log;
            server.Notices.Add("Maintenance at noon");
            server.Notices.Add("Double drops today");
            town = ReconnectJobTests.Enter(server);
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void EachNoticeShowsOnceInTheTown()
        {
            Assert.Equal(new[] { 1, 2, 3 }, LocalNotificationAndroid.requests.ConvertAll(r => r.id));

            List<string> shown = new List<string>();
            ReconnectJobTests.Until(town, () =>
            {
                if (ReconnectJobTests.Shown("GetHeroAllServerNoticePanel"))
                {
                    string text = JobTown.Label("GetHeroAllServerNoticePanel/m_pContent");
                    if (shown.Count == 0 || shown[shown.Count - 1] != text)
                        shown.Add(text);
                }
                return shown.Count == 2 && !ReconnectJobTests.Shown("GetHeroAllServerNoticePanel");
            }, () => log.ToString());
            Assert.Equal(new[] { "[FFFF00]Maintenance at noon", "[FFFF00]Double drops today" }, shown);

            // The town asks for its timers again when it is entered again: no notice comes twice.
            ReconnectJobTests.Reconnected(town, () => log.ToString());
            town.Run("wait 3");
            Assert.False(ReconnectJobTests.Shown("GetHeroAllServerNoticePanel"));
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(log.ToString(), "<- C2SNotificationCd").Count);
            Assert.Empty(Singleton<GameCore>.Instance.ServerNotification);

            // The stamina's timer from the same reply schedules its local notice; once due, the
            // lobby notice shows it, once.
            var local = TALNORELNotification.Instance.localNotificationDataDic;
            Assert.InRange((local[TALNORELNotification.LocalNotificationID.Energy].fireDate - DateTime.Now).TotalSeconds, 60, 24 * 3600);
            local[TALNORELNotification.LocalNotificationID.Energy].fireDate = DateTime.Now; // the time passes
            town.Run("wait 1.5");
            Assert.Equal("Your stamina is full", JobTown.Label("Prefab_NotificationTips/label_Content"));
            Assert.False(local.ContainsKey(TALNORELNotification.LocalNotificationID.Energy));
        }
    }
}
