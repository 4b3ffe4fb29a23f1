// The player's commands, one a line: click PATH, type PATH TEXT, tap X Y, show [PATH], wait SECONDS, quit.
// `tap X Y` is a finger's tap at that screen point (pixels from the bottom left) where no object is.
// `press PATH` holds a finger on the object (NGUI's OnPress) until `release`.
// `click` on an object outside the UI (no UIRoot above it) that has a collider is a finger's tap on it
// (EngineHost.Tap) that NGUI also takes as a click; any other object takes an NGUI click.
// PATH names an active object: names joined by / (a leading / starts at a root), or one unique
// name; an object made from a prefab answers to its name with or without "(Clone)". NAME#N is the N-th
// (from 1) of the active siblings with that name, as `show` lists them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Launcher
{
    public class Commands
    {
        /// <summary>Real time between two frames while the launcher waits.</summary>
        public const int FrameMilliseconds = 16;

        readonly TextWriter output;

        /// <summary>Set by `quit`.</summary>
        public bool Quit { get; private set; }

        /// <summary>
        /// Game time of one frame during `wait`; 0 (the default) runs frames in real time, as the
        /// engine does.
        /// </summary>
        public float FixedDelta { get; set; }

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>Runs one command line; returns false when the line is not a command that could run.</summary>
        public bool Run(string line)
        {
            line = (line ?? string.Empty).Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            string verb = line.Split(' ')[0];
            string rest = line.Substring(verb.Length).Trim();
            try
            {
                switch (verb)
                {
                    case "click": return Click(rest);
                    case "type": return Type(rest);
                    case "tap": return Tap(rest);
                    case "show": return Show(rest);
                    case "wait": return Wait(rest);
                    case "press": return Press(rest);
                    case "release": return Release();
                    case "quit": Quit = true; return true;
                    default: return Fail("unknown command: " + verb);
                }
            }
            catch (Exception e)
            {
                return Fail(verb + ": " + e);
            }
        }

        bool Click(string path)
        {
            string error;
            GameObject go = Find(path, out error);
            if (go == null) return Fail(error);
            // Outside the UI, an object with a collider takes a finger's tap over the next two frames,
            // and NGUI's click too, as a UICamera on the 3D camera gives it.
            if (!InUI(go.transform) && EngineHost.Tap(go))
            {
                UICamera.Click(go);
                output.WriteLine("tapped " + PathOf(go.transform));
                return true;
            }
            if (!UICamera.Click(go)) return Fail("click: " + PathOf(go.transform) + " takes no clicks");
            output.WriteLine("clicked " + PathOf(go.transform));
            return true;
        }

        /// <summary>Under a UIRoot: NGUI's, which a tap does not reach.</summary>
        static bool InUI(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponents<UIRoot>().Length > 0) return true;
            return false;
        }

        GameObject pressed;

        bool Press(string path)
        {
            string error;
            GameObject go = Find(path, out error);
            if (go == null) return Fail(error);
            Release();
            pressed = go;
            UICamera.Notify(go, "OnPress", true);
            output.WriteLine("pressed " + PathOf(go.transform));
            return true;
        }

        bool Release()
        {
            if (pressed != null) UICamera.Notify(pressed, "OnPress", false);
            pressed = null;
            return true;
        }

        bool Tap(string rest)
        {
            string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                return Fail("tap: not a screen point: " + rest);
            EngineHost.Tap(new Vector3(x, y, 0f));
            output.WriteLine("tapped " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture));
            return true;
        }

        bool Type(string rest)
        {
            int space = rest.IndexOf(' ');
            string path = space < 0 ? rest : rest.Substring(0, space);
            string text = space < 0 ? string.Empty : rest.Substring(space + 1);
            string error;
            GameObject go = Find(path, out error);
            if (go == null) return Fail(error);
            UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
            if (input == null) return Fail("type: " + PathOf(go.transform) + " has no UIInput");
            input.value = text;
            output.WriteLine("typed into " + PathOf(go.transform));
            return true;
        }

        bool Show(string path)
        {
            StringBuilder text = new StringBuilder();
            if (path.Length == 0)
            {
                foreach (Transform root in ActiveTransforms().Where(t => t.parent == null))
                    Write(text, root, 0);
            }
            else
            {
                string error;
                GameObject go = Find(path, out error);
                if (go == null) return Fail(error);
                Write(text, go.transform, 0);
            }
            output.Write(text.ToString());
            return true;
        }

        bool Wait(string seconds)
        {
            float time;
            if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out time) || time < 0)
                return Fail("wait: not a number of seconds: " + seconds);
            if (FixedDelta > 0)
            {
                EngineHost.Run(time, FixedDelta);
                return true;
            }
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < time && !EngineHost.QuitRequested)
            {
                EngineHost.Frame();
                Thread.Sleep(FrameMilliseconds);
            }
            return true;
        }

        bool Fail(string message)
        {
            output.WriteLine("error: " + message);
            return false;
        }

        static void Write(StringBuilder text, Transform t, int depth)
        {
            text.Append(' ', depth * 2).Append(t.name);
            // GetComponents makes nothing: under a placeholder GetComponent would add a blank one.
            foreach (UILabel label in t.GetComponents<UILabel>())
                text.Append(" [label \"").Append(label.text).Append("\"]");
            foreach (UISprite sprite in t.GetComponents<UISprite>())
                text.Append(" [sprite ").Append(sprite.spriteName).Append("]");
            text.AppendLine();
            foreach (Transform child in t)
                if (child.gameObject.activeInHierarchy) Write(text, child, depth + 1);
        }

        static IEnumerable<Transform> ActiveTransforms()
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>();
        }

        /// <summary>The object's names from its root, joined by /.</summary>
        public static string PathOf(Transform t)
        {
            string path = t.name;
            for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
            return path;
        }

        static bool NameIs(Transform t, string name)
        {
            int hash = name.LastIndexOf('#');
            int n;
            if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) return t.name == name || t.name == name + "(Clone)";
            name = name.Substring(0, hash);
            if (!NameIs(t, name)) return false;
            if (t.parent == null) return n == 1;
            int i = 0;
            foreach (Transform sibling in t.parent)
            {
                if (!sibling.gameObject.activeInHierarchy || !NameIs(sibling, name)) continue;
                if (++i == n) return sibling == t;
            }
            return false;
        }

        /// <summary>The one active object that PATH names; null with the reason otherwise.</summary>
        public static GameObject Find(string path, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(path))
            {
                error = "no path given";
                return null;
            }
            bool rooted = path.StartsWith("/");
            string[] names = path.Trim('/').Split('/');
            List<Transform> found = new List<Transform>();
            foreach (Transform t in ActiveTransforms())
            {
                Transform at = t;
                int i = names.Length - 1;
                while (i >= 0 && at != null && NameIs(at, names[i]))
                {
                    at = at.parent;
                    i--;
                }
                if (i < 0 && (!rooted || at == null)) found.Add(t);
            }
            if (found.Count == 1) return found[0].gameObject;
            if (found.Count == 0) error = "no active object " + path;
            else error = found.Count + " active objects are " + path + ": " + string.Join(", ", found.Select(t => PathOf(t)));
            return null;
        }
    }
}
