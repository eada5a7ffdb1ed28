// The scenes in build order, and the prefabs that the scripts load by path.
using UnityEngine;
using static Build;

public static class Scenes
{
    // The notice that the map and its panels show.
    public static GameObject Noti;

    /// <summary>
    /// Builds the shared prefabs, then registers each scene's builder under its name. It runs only
    /// once: the first call sets Noti, and every later call returns at the guard.
    /// </summary>
    public static void RegisterAll()
    {
        if (Noti != null) return;
        // Shared must run before SelectMapScene.Prefabs, because the panels and popups built there
        // copy Scenes.Noti into their controllers.
        Shared();
        SelectMapScene.Prefabs();
        UnityHost.RegisterScene("Menu", Menu);
        // Both loading scenes use the same builder. The number given here ends up in
        // typeOfLoading: 0 before the map and 1 before the battle.
        UnityHost.RegisterScene("LoadingSelectMap", () => Loading(0));
        UnityHost.RegisterScene("SelectMap", SelectMapScene.Scene);
        UnityHost.RegisterScene("LoadingGamePlay", () => Loading(1));
        GamePlayScene.Register();
    }

    static void Menu()
    {
        // Kept across scenes (SaveGameController calls DontDestroyOnLoad): the ads live here too,
        // since their video callbacks run coroutines later, on any scene.
        Obj("SaveGame", null, typeof(SaveGameController), typeof(AdsVideoController));
        MenuController m = Add<MenuController>("Menu", null);
        m.MusicMenu = m.gameObject.AddComponent<AudioSource>();
        m.taptostart = Button(m, "OnclickStart", Sprite("taptostart", m));
        m._btnLogin = Button(m, "OpenDialogLogin", "btnLogin", m);
        LoginDialog d = Add<LoginDialog>("LoginDialog", null);
        d._loadingDialog = Off(Obj("loading", d));
        d._googleTitle = Text("title", d);
        d._googleDes = Text("des", d);
        d._googleLogo = Sprite("logo", d);
        d._googleBtn = Sprite("btnGoogle", d);
        Button(d, "LoginWithGoogle", d._googleBtn);
        Button(d, "LoginWithFacebook", "btnFacebook", d);
        Button(d, "LoginWithGuest", "btnGuest", d);
        Button(d, "CloseLoginDialog", "btnClose", d);
        m._loginDialog = d.gameObject;
    }

    static void Loading(int type)
    {
        LoadingController l = Add<LoadingController>("Loading", null);
        l.typeOfLoading = type;
        l.clipBar = Add<tk2dClippedSprite>("bar", l);
        // The clip rect starts at x = -1 with width 1, so it covers -1 to 0, none of the bar's own
        // 0 to 1 range, and the bar starts empty.
        l.clipBar.ClipRect = new Rect(-1f, 0f, 1f, 1f);
    }

    static void Shared()
    {
        // Noti keeps the prefab that Prefab returns, so the map scene and its panels can pass it
        // on.
        Noti = Prefab(null, "Notice", r =>
        {
            NotificeController n = r.AddComponent<NotificeController>();
            n.textmesh = r.AddComponent<tk2dTextMesh>();
        });
        Prefab("Tutorial", "Tutorial", r =>
        {
            TutorialController t = r.AddComponent<TutorialController>();
            t._box = r.AddComponent<BoxCollider>();
            Button(r, "OnclickHandtutorial", r);
            t.Arrow = Sprite("arrow", r).gameObject;
        });
        Prefab("MessagePopup", "MessagePopup", r =>
        {
            Set(r.AddComponent<MessagePopup>(), "txtMessage", Text("message", r));
            Button(r, "OnClose", "btnClose", r);
        });
        // Each effect is an empty root prefab, registered under Effect/ followed by its own name.
        foreach (string e in new[] { "EffHero", "EffUpTown", "EffUpTalent" }) Prefab("Effect/" + e, e, r => { });
    }
}
