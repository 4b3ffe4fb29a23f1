// The launcher's console entry: builds the first scene, then runs frames and, between them, the
// commands read from standard input, one a line, until `quit` or the end of the input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            // --gm: a GM build (GameManager.isGM), whose GM panel a tap at the screen's left edge opens.
            Scene.GM = Array.IndexOf(args, "--gm") >= 0;
            Commands commands = new Commands(Console.Out);
            Scene.Build();
            while (!commands.Quit && !EngineHost.QuitRequested)
            {
                string line;
                if (lines.TryTake(out line, Commands.FrameMilliseconds))
                {
                    commands.Run(line);
                }
                else if (lines.IsCompleted)
                {
                    break;
                }
                EngineHost.Frame();
            }
            EngineHost.Quit();
            return 0;
        }
    }
}
