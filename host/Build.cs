// Small helpers the scene builders use to make objects.
using System;
using System.Reflection;
using UnityEngine;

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
