// Stand-in for the game's server: the console entry. Usage:
//   GameServer [--login-port N] [--game-port N] [--data DIR] [--min-version N] [--guide-step N]
//              [--item TEMPLATE:COUNT]... [--task TASK:PROGRESS]... [--key KEY:REWARD]... [--invites N]
//              [--drop-after REQUEST] [--notice TEXT]... [--hero TEMPLATE[:LEVEL]]...
//              [--friend-apply ROBOT]... [--guild NAME:ROBOT,ROBOT...]... [--level N]
//              [--coins N] [--diamonds N] [--seed N]
// --item puts items of an Items row into the account's bag (repeat it for more).
// --hero puts the hero of a Hero row among the account's heroes, at level 1 or LEVEL (repeat it for more).
// --task sets the progress of a task open from the start (a Task row with no postposition).
// --key adds a redeem key and its reward ("id|count-id|count"); --invites sets how many friends
// entered the character's invitation code.
// --notice is a notice of the server's, which the character gets once in the town (repeat it for more).
// --drop-after drops the game socket once, after the reply to that request (a ClientNetEvent name).
// --friend-apply makes a robot (a Robot row) ask to be the character's friend.
// --guild founds a guild of robots, the first its leader.
// --level, --coins and --diamonds are the level, gold and diamonds a new character starts with.
// --seed makes the draws (the turntable's, the rune fusion's) the same each run.
// Without ports it takes the game's NetData.LoginPort and NetData.GamePort.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int loginPort = -1, gamePort = -1, minVersion = 0, guideStep = 0, coins = 0, diamonds = 0;
            string dataDir = null;
            ClientNetEvent? dropAfter = null;
            List<string> items = new List<string>();
            List<string> tasks = new List<string>();
            List<int> applies = new List<int>();
            List<string> guilds = new List<string>();
            int newLevel = 1;
            List<string> keys = new List<string>();
            int invites = 0;
            List<string> notices = new List<string>();
            List<string> heroes = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--login-port": loginPort = int.Parse(args[i + 1]); break;
                    case "--game-port": gamePort = int.Parse(args[i + 1]); break;
                    case "--data": dataDir = args[i + 1]; break;
                    case "--min-version": minVersion = int.Parse(args[i + 1]); break;
                    case "--guide-step": guideStep = int.Parse(args[i + 1]); break;
                    case "--item": items.Add(args[i + 1]); break;
                    case "--task": tasks.Add(args[i + 1]); break;
                    case "--friend-apply": applies.Add(int.Parse(args[i + 1])); break;
                    case "--guild": guilds.Add(args[i + 1]); break;
                    case "--level": newLevel = int.Parse(args[i + 1]); break;
                    case "--key": keys.Add(args[i + 1]); break;
                    case "--invites": invites = int.Parse(args[i + 1]); break;
                    case "--notice": notices.Add(args[i + 1]); break;
                    case "--drop-after": dropAfter = Enum.Parse<ClientNetEvent>(args[i + 1]); break;
                    case "--hero": heroes.Add(args[i + 1]); break;
                    case "--coins": coins = int.Parse(args[i + 1]); break;
                    case "--diamonds": diamonds = int.Parse(args[i + 1]); break;
                    case "--seed":
                        Random random = new Random(int.Parse(args[i + 1]));
                        Handlers.TimeTurntable.Roll = random.Next;
                        Handlers.Heroes.Roll = () => random.Next(1000);
                        break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (loginPort < 0) loginPort = NetDataPort("LoginPort");
            if (gamePort < 0) gamePort = NetDataPort("GamePort");
            if (loginPort < 0 || gamePort < 0)
            {
                Console.Error.WriteLine("GameServer: NetData's ports not found; give --login-port and --game-port");
                return 2;
            }

            Server server = Server.Start(loginPort, gamePort, dataDir);
            server.MinVersion = minVersion;
            server.NewGuideStep = guideStep;
            server.NewLevel = newLevel;
            server.DropAfter = dropAfter;
            server.Notices.AddRange(notices);
            server.NewCoins = coins;
            server.NewDiamonds = diamonds;
            foreach (string item in items)
            {
                string[] parts = item.Split(':');
                server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = int.Parse(parts[0]), Count = int.Parse(parts[1]) });
            }
            foreach (string hero in heroes)
            {
                string[] parts = hero.Split(':');
                Hero added = Handlers.Heroes.NewHero(server, int.Parse(parts[0]));
                if (parts.Length > 1)
                    added.Level = int.Parse(parts[1]);
                server.Account.Heroes.Add(added);
            }
            foreach (string task in tasks)
            {
                string[] parts = task.Split(':');
                Handlers.Tasks.Open(server).Find(t => t.TaskId == int.Parse(parts[0])).Progress = int.Parse(parts[1]);
            }
            applies.ForEach(id => Handlers.Friends.Apply(server, id));
            foreach (string guild in guilds)
            {
                int colon = guild.LastIndexOf(':');
                Handlers.Guilds.Found(server, guild.Substring(0, colon), guild.Substring(colon + 1).Split(',').Select(int.Parse));
            }
            foreach (string key in keys)
                server.Account.Awards.Keys[key.Split(':')[0]] = key.Substring(key.IndexOf(':') + 1);
            server.Account.Awards.InviteCount = invites;
            server.Log = Console.Out;
            Console.WriteLine("GameServer: login port " + server.LoginPort + ", game port " + server.GamePort + " on " + Server.Address
                + ", data " + (server.Tables.DataDir ?? "(none)"));
            using (ManualResetEvent quit = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                quit.WaitOne();
            }
            server.Stop();
            return 0;
        }

        /// <summary>
        /// NetData's static port field from the game assembly; while the game's protocol files are
        /// compiled in instead, its value as src/NetData.cs declares it.
        /// </summary>
        static int NetDataPort(string field)
        {
            Type netData = typeof(ClientNetEvent).Assembly.GetType("NetData");
            FieldInfo info = netData == null ? null : netData.GetField(field, BindingFlags.Public | BindingFlags.Static);
            if (info != null)
                return (int)info.GetValue(null);
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "src", "NetData.cs");
                if (!File.Exists(path))
                    continue;
                Match m = Regex.Match(File.ReadAllText(path), @"static\s+int\s+" + field + @"\s*=\s*(\d+)");
                return m.Success ? int.Parse(m.Groups[1].Value) : -1;
            }
            return -1;
        }
    }
}
