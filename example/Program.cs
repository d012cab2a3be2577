// The start: `dotnet run --project example -- [SCENE]` builds the scene, runs 60 frames a second and
// plays the lines typed on standard input. Saved data goes to $BRICKS_DATA_DIR, by default
// ~/.local/share/bricks.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // An unset BRICKS_DATA_DIR falls back to a "bricks" folder under the local application
        // data folder; the folder is created before any scene is loaded that could save into it.
        Engine.persistentDataPath = Environment.GetEnvironmentVariable("BRICKS_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bricks");
        Directory.CreateDirectory(Engine.persistentDataPath);
        GameParamServer server = new GameParamServer();
        server.Start();
        // This has to run before LoadScene, because MainScene copies Scenes.gameParamUrl into
        // NewBehaviourScript while it builds the scene.
        Scenes.gameParamUrl = server.GameParamUrl("YOUR_APP_ID");
        Scenes.RegisterAll();
        Engine.LoadScene(args.Length > 0 ? args[0] : "Main");

        var lines = new BlockingCollection<string>();
        // Input is read on a background thread so the frame loop never blocks on Console.ReadLine;
        // at end of input CompleteAdding lets the loop stop once every queued line has been
        // played.
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        Stopwatch clock = Stopwatch.StartNew();
        long frames = 0;
        int waitFrames = 0;
        while (true)
        {
            // A wait counts down one frame per loop, and the next line is taken only when it
            // reaches zero; a frame runs after every line, so each command's effects get at least
            // one frame.
            if (waitFrames > 0) waitFrames--;
            else if (lines.TryTake(out string line)) waitFrames = Play(line);
            else if (lines.IsCompleted) break;
            Engine.Frame();
            frames++;
            // Frame n is due at n*1000/60 ms, truncated: frame 1 at 16 ms, frame 60 at 1000 ms, so
            // a clock reading 990 ms after frame 60 sleeps 10 ms; when the clock is ahead nothing
            // sleeps and frames run back to back until they catch up.
            int ahead = (int)(frames * 1000 / 60 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
        Engine.Unload();
        server.Stop();
        return 0;
    }

    // Plays one typed line; returns how many frames to run before the next line.
    static int Play(string line)
    {
        // Words are split on spaces with empty entries dropped; a blank line returns 0, so the
        // next line is taken on the next loop.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return 0;
        // Numbers parse with the invariant culture so "0.5" reads the same in every locale; a
        // missing word or a bad number throws, and Play does not catch it.
        float F(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
        switch (w[0])
        {
            case "down": case "move": case "up": Engine.Touch(w[0], F(1), F(2)); break;
            // "wait 0.5" runs 30 frames; the cast truncates, so "wait 0.01" gives 0.6, which
            // becomes 0.
            case "wait": return (int)(F(1) * 60);
            case "press": if (!Engine.Press(w[1])) Console.WriteLine("no button " + w[1]); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); break;
            case "focus": Engine.Focus(bool.Parse(w[1])); break;
            case "pause": Engine.Pause(bool.Parse(w[1])); break;
            // The fourth word, when present, is the message argument; otherwise null is passed.
            case "call": if (!Engine.SendMessage(w[1], w[2], w.Length > 3 ? w[3] : null)) Console.WriteLine("no " + w[1] + "." + w[2]); break;
            case "show": foreach (string s in Show()) Console.WriteLine(s); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return 0;
    }

    // What the screen would hold: each active object that shows a sprite or a text.
    public static string[] Show()
    {
        // An object counts as drawn when its world x scale is nonzero and it has a TextMesh or UI
        // Text, an enabled SpriteRenderer holding a sprite, or any Image; TextMesh text wins over
        // Text, and a line reads like "Ball (100.00, 0.00)" with the text quoted after it.
        return Engine.Objects.Select(go =>
        {
            string text = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<Text>()?.text;
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            bool drawn = go.transform.lossyScale.x != 0 && (text != null || (sprite != null && sprite.enabled && sprite.sprite != null) || go.GetComponent<Image>() != null);
            Vector3 p = go.transform.position;
            return drawn ? go.name + " (" + p.x.ToString("F2", CultureInfo.InvariantCulture) + ", " + p.y.ToString("F2", CultureInfo.InvariantCulture) + ")" + (text != null ? " \"" + text + "\"" : "") : null;
        }).Where(s => s != null).ToArray();
    }
}
