// The start: does Unity's part, runs the game and takes the player's lines from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        GameServer.Start();
        Scenes.RegisterAll();
        SceneManager.LoadScene("Menu");
        UnityHost.Run(0.5f);
        Console.WriteLine("Lines: <object> <handler> [index] | touch <x> <y> [<x2> <y2>] | pause | wait <seconds> | look | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            if (w[0] == "look") Look();
            else if (w[0] == "wait" && w.Length > 1) UnityHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
            else if (w[0] == "touch" && (w.Length == 3 || w.Length == 5))
            {
                float[] p = w.Skip(1).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                Touch(new Vector2(p[0], p[1]), p.Length > 2 ? new Vector2(p[2], p[3]) : new Vector2(p[0], p[1]));
            }
            else if (w[0] == "pause") Pause();
            else if (w.Length > 1) Tap(w[0], w[1], w.Length > 2 ? int.Parse(w[2]) : 0);
            else Console.WriteLine("unknown line: " + line);
        }
        Application.Quit();
    }

    // The active objects of that name (a clone's "(Clone)" may be left off): "name" is the newest,
    // "name#k" the k-th oldest.
    public static GameObject Find(string name)
    {
        int h = name.LastIndexOf('#'), k = -1;
        if (h > 0) { k = int.Parse(name.Substring(h + 1)); name = name.Substring(0, h); }
        List<GameObject> all = Object.FindObjectsOfType<GameObject>().Where(g => g.name == name || g.name == name + "(Clone)").ToList();
        if (all.Count == 0 || k >= all.Count) return null;
        return k < 0 ? all[all.Count - 1] : all[k];
    }

    // A tap, taken by the button of that handler and index unless the button is hidden or its collider off:
    // the handler gets a tk2dUIItem whose object carries an IndexController with index. False when refused.
    public static bool Tap(string name, string handler, int index)
    {
        GameObject go = Find(name);
        if (go == null) { Console.WriteLine("no object " + name); return false; }
        if (!go.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(x => x.Name == handler)))
        { Console.WriteLine(name + " has no " + handler); return false; }
        Buttons.Entry e = go.GetComponent<Buttons>()?.entries.Find(x => x.handler == handler && (x.index < 0 || x.index == index));
        if (e == null) { Console.WriteLine("no button takes " + name + " " + handler + " " + index); return false; }
        if (!e.button || !e.button.activeInHierarchy || !e.button.GetComponent<Collider>().enabled)
        { Console.WriteLine("refused: " + name + " " + handler + " " + index + " (" + e.button.name + " is hidden or off)"); return false; }
        GameObject b = new GameObject("tap");
        b.AddComponent<IndexController>().index = index;
        go.SendMessage(handler, b.AddComponent<tk2dUIItem>());
        Object.Destroy(b);
        UnityHost.Run(0.6f);
        return true;
    }

    // A touch held for a few frames, moving from one screen point to the other, then lifted.
    public static void Touch(Vector2 from, Vector2 to)
    {
        const int frames = 10;
        for (int i = 0; i < frames; i++)
        {
            UnityHost.Touch(from + (to - from) * (i / (frames - 1f)));
            UnityHost.Frame();
        }
        UnityHost.Touch(null);
        UnityHost.Run(0.6f);
    }

    // The app goes to the background and comes back.
    public static void Pause()
    {
        UnityHost.Pause(true);
        UnityHost.Frame();
        UnityHost.Pause(false);
    }

    // Prints every showing text with its object's path.
    public static void Look()
    {
        foreach (tk2dTextMesh t in Object.FindObjectsOfType<tk2dTextMesh>())
        {
            if (string.IsNullOrEmpty(t.text) || t.color.a <= 0f) continue;
            string path = t.name;
            for (Transform p = t.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
            Console.WriteLine(path.Replace("(Clone)", "") + ": " + t.text);
        }
    }
}
