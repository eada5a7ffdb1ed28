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
        Console.WriteLine("Lines: <object> <handler> [index] | wait <seconds> | look | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            if (w[0] == "look") Look();
            else if (w[0] == "wait" && w.Length > 1) UnityHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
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

    // A tap: the handler gets a tk2dUIItem whose object carries an IndexController with index.
    public static void Tap(string name, string handler, int index)
    {
        GameObject go = Find(name);
        if (go == null) { Console.WriteLine("no object " + name); return; }
        if (!go.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(x => x.Name == handler)))
        { Console.WriteLine(name + " has no " + handler); return; }
        GameObject b = new GameObject("tap");
        b.AddComponent<IndexController>().index = index;
        go.SendMessage(handler, b.AddComponent<tk2dUIItem>());
        Object.Destroy(b);
        UnityHost.Run(0.6f);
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
