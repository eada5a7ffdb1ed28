// Small helpers the scene builders use to make objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// On an object whose handlers take taps: the button whose collider takes each tap, for an index (-1: any).
public class Buttons : MonoBehaviour
{
    [Serializable]
    public class Entry
    {
        public string handler;
        public int index;
        public GameObject button;
    }

    public List<Entry> entries = new List<Entry>();
}

public static class Build
{
    static Transform Tr(object p) { return p is GameObject g ? g.transform : p is Component c ? c.transform : null; }

    // An object under parent (a GameObject or Component; null for a root) carrying these components.
    public static GameObject Obj(string name, object parent, params Type[] comps)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = Tr(parent);
        foreach (Type t in comps) go.AddComponent(t);
        return go;
    }

    public static GameObject Obj(string name, object parent, float x, float y, params Type[] comps)
    {
        GameObject go = Obj(name, parent, comps);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    // An object carrying a T; returns the T.
    public static T Add<T>(string name, object parent) where T : Component
    {
        return (T)Obj(name, parent, typeof(T)).GetComponent(typeof(T));
    }

    public static tk2dTextMesh Text(string name, object parent, string text = "")
    {
        tk2dTextMesh t = Add<tk2dTextMesh>(name, parent);
        t.text = text;
        return t;
    }

    public static tk2dSprite Sprite(string name, object parent) { return Add<tk2dSprite>(name, parent); }

    // A sprite with a box collider: a button whose collider the scripts switch.
    public static GameObject Btn(string name, object parent) { return Obj(name, parent, typeof(tk2dSprite), typeof(BoxCollider)); }

    // The button that takes the taps on target's handler (for index, or any when -1); it gets a collider if it has none.
    public static GameObject Button(object target, string handler, object button, int index = -1)
    {
        GameObject t = Tr(target).gameObject, b = Tr(button).gameObject;
        if (b.GetComponent<Collider>() == null) b.AddComponent<BoxCollider>();
        (t.GetComponent<Buttons>() ?? t.AddComponent<Buttons>()).entries.Add(new Buttons.Entry { handler = handler, index = index, button = b });
        return b;
    }

    // A new button under parent that takes the taps on target's handler.
    public static GameObject Button(object target, string handler, string name, object parent, int index = -1) { return Button(target, handler, Btn(name, parent), index); }

    public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    public static T Off<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }

    public static T[] Many<T>(int n, Func<int, T> make)
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++) a[i] = make(i);
        return a;
    }

    // A prefab named name, registered for Resources.Load(path) when path is given.
    public static GameObject Prefab(string path, string name, Action<GameObject> build)
    {
        GameObject p = UnityHost.Prefab(name, build);
        if (path != null) UnityHost.RegisterResource(path, p);
        return p;
    }

    // Sets a private [SerializeField] field.
    public static void Set(object o, string field, object v)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, v);
    }
}
