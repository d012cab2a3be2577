// Stand-in for the game-parameter web server: answers GET /GameServer/app/v1/gameParam/{appId}
// on 127.0.0.1 with the content of a JSON file, 404 for anything else.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameParamServer {
    const string Route = "/GameServer/app/v1/gameParam/";

    readonly string dataPath;
    HttpListener listener;

    /// <summary>
    /// "http://127.0.0.1:PORT/" once started.
    /// </summary>
    public string BaseUrl { get; private set; }

    public GameParamServer(string dataPath = null) {
        this.dataPath = dataPath ?? Path.Combine(AppContext.BaseDirectory, "gameParam.json");
    }

    /// <summary>
    /// The address the game fetches its parameters from.
    /// </summary>
    public string GameParamUrl(string appId) {
        return BaseUrl + Route.Substring(1) + appId;
    }

    public string Start() {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        listener = new HttpListener();
        listener.Prefixes.Add(BaseUrl);
        listener.Start();
        _ = Serve();
        return BaseUrl;
    }

    public void Stop() {
        listener?.Close();
    }

    async Task Serve() {
        while (true) {
            HttpListenerContext context;
            try {
                context = await listener.GetContextAsync();
            } catch (Exception) {
                return;
            }
            if (!listener.IsListening)
                return; // stopped
            try {
                Answer(context);
            } catch (Exception e) {
                Console.Error.WriteLine("GameParamServer: " + e.Message);
                context.Response.Abort();
            }
        }
    }

    void Answer(HttpListenerContext context) {
        string path = context.Request.Url.AbsolutePath;
        HttpListenerResponse response = context.Response;
        byte[] body = Encoding.UTF8.GetBytes("Not Found");
        response.StatusCode = 404;
        if (context.Request.HttpMethod == "GET" && path.StartsWith(Route) && path.Length > Route.Length
            && path.IndexOf('/', Route.Length) < 0) {
            body = File.ReadAllBytes(dataPath);
            response.StatusCode = 200;
            response.ContentType = "application/json";
        }
        response.OutputStream.Write(body, 0, body.Length);
        response.Close();
    }
}
