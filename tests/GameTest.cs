using System;
using System.Globalization;
using System.IO;
using System.Text;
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
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Unload();
        Directory.Delete(Engine.persistentDataPath, true);
    }

    protected static string SavePath { get { return Path.Combine(Engine.persistentDataPath, Encrypter.GetMd5("game_archive") + ".dat"); } }

    // The x of a row's cell i, as RowsGenerator lays them out in the example's 5-wide field.
    protected static float CellX(int i) { return -2.0625f + 0.825f * i; }

    // Writes a saved game whose rows, top first, are strings of cells: a digit is a brick with that
    // life, h a half brick of life 2, P plus, C coin, H horizontal laser, V vertical laser,
    // O bounce bonus, anything else empty. Row r lies r + 1 steps below the spawn line; the rows
    // list loads top first, where the game's own saves hold the bottom row first.
    protected static void SaveLayout(int score, int balls, params string[] rows)
    {
        StringBuilder json = new StringBuilder("{\"score\":" + score + ",\"one_more_chance_used\":false,\"game_over_count\":0,\"balls\":" + balls + ",\"point_x\":0.0,\"rows\":[");
        for (int r = 0; r < rows.Length; r++)
        {
            json.Append((r > 0 ? "," : "") + "{\"index\":" + (r + 1) + ",\"objs\":[");
            string sep = "";
            for (int i = 0; i < rows[r].Length; i++)
            {
                char c = rows[r][i];
                int type = char.IsDigit(c) || c == 'h' ? 0 : "PCHVO".IndexOf(c) < 0 ? -1 : "PCHVO".IndexOf(c) + 1;
                if (type < 0) continue;
                json.Append(sep + "{\"x\":" + CellX(i).ToString("0.0###", CultureInfo.InvariantCulture) + ",\"object_type\":" + type);
                if (type == 0) json.Append(",\"life\":" + (c == 'h' ? 2 : c - '0') + ",\"half\":" + (c == 'h' ? "true" : "false"));
                json.Append("}");
                sep = ",";
            }
            json.Append("]}");
        }
        File.WriteAllText(SavePath, json.Append("]}").ToString());
    }

    // The menu's play button, then the game settles.
    protected static void Play()
    {
        Engine.Press("StartButton");
        Engine.Run(0.5f);
    }

    // A drag up from the launch point that aims at the world point (x, y), then the release.
    protected static void Fire(float x, float y)
    {
        Vector3 from = Pointer.instance.transform.position;
        float dy = 400, dx = dy * (x - from.x) / (y - from.y);
        Engine.Touch("down", 360, 200);
        Engine.Frame();
        for (int i = 1; i <= 5; i++) { Engine.Touch("move", 360 + dx * i / 5, 200 + dy * i / 5); Engine.Frame(); }
        Engine.Touch("up", 360 + dx, 200 + dy);
        Engine.Frame();
    }

    // Fires at (x, y) and waits until every ball is back.
    protected static void Volley(float x, float y)
    {
        Fire(x, y);
        Assert.True(Engine.RunUntil(() => BallsContainer.instance.childCount() == 0, 60));
    }
}
