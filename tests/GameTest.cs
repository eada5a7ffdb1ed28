// Each test starts from the game's defaults: a fresh save folder, no objects, the game's statics as at start.
// A script exception or a failed SendMessage (the host logs them to standard error) fails the test.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public abstract class GameTest : IDisposable
{
    readonly TextWriter stderr = Console.Error;
    readonly StringWriter errors = new StringWriter();

    protected GameTest()
    {
        UnityHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UnityHost.PlayerId = null;
        // A free loopback port: the server stand-in answers there only in tests that start it.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        UnityHost.ServerBase = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Console.SetError(errors);
        Defaults();
    }

    // The game as just started; a restart keeps the save folder.
    protected static void Defaults()
    {
        UnityHost.Reset();
        foreach (Type t in typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            if (t.TypeInitializer == null) continue;
            // Reflection won't run a static constructor twice: a call from IL does.
            DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = init.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            init.Invoke(null, null);
        }
        UnityEngine.Random.InitState(1);
        Scenes.RegisterAll();
    }

    public void Dispose()
    {
        GameServer.Stop();
        UnityHost.Reset();
        Console.SetError(stderr);
        try { Directory.Delete(UnityHost.DataPath, true); } catch (IOException) { }
        Assert.Equal("", errors.ToString());
    }

    // In place of the server stand-in, until disposed: each request gets answer(its method) as status and body.
    protected static HttpListener Serve(Func<string, (int, string)> answer)
    {
        HttpListener l = new HttpListener();
        l.Prefixes.Add(UnityHost.ServerBase + "/");
        l.Start();
        Task.Run(async () =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = await l.GetContextAsync();
                    (int status, string body) = answer(c.Request.HttpMethod);
                    c.Response.StatusCode = status;
                    c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        });
        return l;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Load(string scene, float seconds = 0.5f)
    {
        SceneManager.LoadScene(scene);
        UnityHost.Run(seconds);
    }

    // The game starts on Menu (it keeps SaveGame); a player past the tutorial goes to the map or a stage.
    protected static void Map(int stage = 0)
    {
        GameManager.Tutorial = 10;
        GameManager.key_stage = stage;
        if (Find("SaveGame") == null) Load("Menu");
        Load("SelectMap");
    }

    protected static UIGamePlayController Battle(int stage)
    {
        GameManager.Tutorial = 10;
        if (Find("SaveGame") == null) Load("Menu");
        GameManager.stage = stage;
        Load("LoadingGamePlay", 3f);
        return Find<UIGamePlayController>();
    }

    // The host's tap; the object must be there.
    protected static void Tap(string name, string handler, int index = 0)
    {
        Assert.True(Find(name) != null, "no object " + name);
        Program.Tap(name, handler, index);
    }

    protected static GameObject Find(string name) => Program.Find(name);

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static bool Shown(string name) => Find(name) != null;

    protected static bool Shown(GameObject go) => Object.FindObjectsOfType<GameObject>().Contains(go);

    protected static string Text(string name) => Find(name).GetComponent<tk2dTextMesh>().text;
}
