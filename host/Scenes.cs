// The scenes in build order, and the prefabs that the scripts load by path.
using UnityEngine;
using static Build;

public static class Scenes
{
    // Prefabs that several builders share.
    public static GameObject Noti, Tile, Row, Tile1, Tile2;

    public static void RegisterAll()
    {
        if (Noti != null) return;
        Shared();
        SelectMapScene.Prefabs();
        UnityHost.RegisterScene("Menu", Menu);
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
        m.taptostart = Sprite("taptostart", m).gameObject;
        m._btnLogin = Obj("btnLogin", m);
        LoginDialog d = Add<LoginDialog>("LoginDialog", null);
        d._loadingDialog = Off(Obj("loading", d));
        d._googleTitle = Text("title", d);
        d._googleDes = Text("des", d);
        d._googleLogo = Sprite("logo", d);
        d._googleBtn = Sprite("btnGoogle", d);
        m._loginDialog = d.gameObject;
    }

    static void Loading(int type)
    {
        LoadingController l = Add<LoadingController>("Loading", null);
        l.typeOfLoading = type;
        l.clipBar = Add<tk2dClippedSprite>("bar", l);
        l.clipBar.ClipRect = new Rect(-1f, 0f, 1f, 1f);
    }

    static void Shared()
    {
        Noti = Prefab(null, "Notice", r =>
        {
            NotificeController n = r.AddComponent<NotificeController>();
            n.textmesh = r.AddComponent<tk2dTextMesh>();
        });
        Prefab("Tutorial", "Tutorial", r =>
        {
            TutorialController t = r.AddComponent<TutorialController>();
            t._box = r.AddComponent<BoxCollider>();
            t.Arrow = Sprite("arrow", r).gameObject;
        });
        Prefab("MessagePopup", "MessagePopup", r => Set(r.AddComponent<MessagePopup>(), "txtMessage", Text("message", r)));
        foreach (string e in new[] { "EffHero", "EffUpTown", "EffUpTalent" }) Prefab("Effect/" + e, e, r => r.AddComponent<tk2dSprite>());
        Tile = ItemTile(0, "Item");
        Row = ItemTile(0, "RowItem");
        Tile1 = ItemTile(1, "BagTile");
        Tile2 = ItemTile(2, "PickTile");
    }

    // An item tile (InfoItemController); typeClick 0 opens equip info, 1 bag info, 2 ticks it.
    static GameObject ItemTile(int typeClick, string name)
    {
        return Prefab(null, name, r =>
        {
            InfoItemController c = r.AddComponent<InfoItemController>();
            r.AddComponent<BoxCollider>();
            c.typeClick = typeClick;
            c.spriteBG = Sprite("bg", r);
            c.spriteItem = Sprite("icon", r);
            c.systemStar = Obj("stars", r);
            c.star = Many(5, i => Sprite("star" + i, c.systemStar));
            c.imgTicked = Off(Obj("ticked", r));
        });
    }
}
