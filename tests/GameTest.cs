using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene through the example's code in a fresh data folder and unloads it after.
public abstract class GameTest : IDisposable
{
    static readonly GameParamServer server = new GameParamServer();
    static GameTest()
    {
        server.Start();
        Scenes.gameParamUrl = server.GameParamUrl("YOUR_APP_ID");
        Scenes.RegisterAll();
    }

    protected GameTest(string scene = "Main")
    {
        Engine.quiet = true;
        Engine.persistentDataPath = Path.Combine(Path.GetTempPath(), "bricks-test-" + Guid.NewGuid());
        Directory.CreateDirectory(Engine.persistentDataPath);
        Engine.LoadScene(scene);
    }

    public void Dispose()
    {
        Engine.Unload();
        Directory.Delete(Engine.persistentDataPath, true);
    }

    // A drag from the launch point up to (dx, dy) screen pixels away, then the release.
    protected static void Fire(float dx, float dy)
    {
        Engine.Touch("down", 360, 200);
        Engine.Frame();
        for (int i = 1; i <= 5; i++) { Engine.Touch("move", 360 + dx * i / 5, 200 + dy * i / 5); Engine.Frame(); }
        Engine.Touch("up", 360 + dx, 200 + dy);
        Engine.Frame();
    }

    protected static void Play()
    {
        Engine.Press("StartButton");
        Engine.Run(1.5f);
    }
}
