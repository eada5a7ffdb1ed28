// Each test starts from the game's defaults: a fresh save folder, no objects, the game's statics as at start.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        UnityHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UnityHost.PlayerId = null;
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
        UnityHost.Reset();
        try { Directory.Delete(UnityHost.DataPath, true); } catch (IOException) { }
    }

    protected static void Load(string scene, float seconds = 0.5f)
    {
        SceneManager.LoadScene(scene);
        UnityHost.Run(seconds);
    }

    protected static void Tap(string name, string handler, int index = 0) => Program.Tap(name, handler, index);

    protected static GameObject Find(string name) => Program.Find(name);

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string Text(string name) => Find(name).GetComponent<tk2dTextMesh>().text;
}
