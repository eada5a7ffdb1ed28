// The battle scene (GamePlay) and the prefabs that the battle scripts load by path.
using Spine.Unity;
using UnityEngine;
using static Build;

public static class GamePlayScene
{
    static GameObject textMP, arrow;

    public static void Register()
    {
        // Scene reads the textMP and arrow fields that Prefabs fills, so Prefabs runs first; the
        // prefabs are built once here and shared by every build of the scene.
        Prefabs();
        UnityHost.RegisterScene("GamePlay", Scene);
    }

    static void Scene()
    {
        Camera cam = Add<Camera>("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        // pointMid sits at the camera's own position, so everything parented to it moves with the
        // camera.
        Transform mid = Obj("pointMid", cam, 0f, 0f).transform;

        // Made before the UI: its Start reads the wave that UIGamePlayController's Start may begin.
        SpawnEnemyController sp = Add<SpawnEnemyController>("SpawnEnemy", null);
        sp.textMeshInstance = Text("enemies", mid);

        // Enemies stop at x = -2 in front of it; the heroes stand on it.
        CastleController castle = Add<CastleController>("Castle", null);
        castle.transform.position = new Vector3(-3.5f, -0.5f, 0f);
        castle.gameObject.layer = LayerMask.NameToLayer("Castle");
        // The castle's HP bar hangs under pointMid with the UI, not under the castle;
        // CastleController moves its clip rect from x = 0 at full HP towards -1 as the HP falls.
        castle.clipHP = Add<tk2dClippedSprite>("hpCastle", mid);
        // At local (0.6, 0.3) under the castle at (-3.5, -0.5), the crossbow stands at world
        // (-2.9, -0.2), and pointAttack at (-2.6, -0.2).
        CrossbowController bow = Add<CrossbowController>("Crossbow", castle);
        bow.transform.localPosition = new Vector3(0.6f, 0.3f, 0f);
        bow.pointAttack = Obj("pointAttack", bow, 0.3f, 0f).transform;
        // The arm sprite is a child of the castle, not of the crossbow.
        bow.spriteBaseArm = Sprite("armBase", castle);
        bow.skeleton = Skel(bow.gameObject, "idle", true);
        // A base value that CastleController.Start lowers by talent 3's percent: with 20 there,
        // 1.5 - 1.5 * 20 / 100 = 1.2 seconds.
        bow.timeAttack = 1.5f;
        bow.bulletPrefab = arrow;
        castle.crossbow = bow;
        // The whole field, behind the buttons: with auto aim off, a touch on it in front of the castle aims the crossbow.
        BoxCollider arena = Add<BoxCollider>("Arena", null);
        arena.transform.position = new Vector3(0f, 0f, 1f);
        // At z = 1 it lies behind the UI, and its 18 by 10 spans x -9 to 9 and y -5 to 5, the same
        // bounds outside which a BulletController destroys itself.
        arena.size = new Vector3(18f, 10f, 1f);

        GameObject u = Obj("UIGamePlay", null, typeof(UIGamePlayController), typeof(AudioSource));
        u.tag = "UIGamePlay";
        UIGamePlayController ui = u.GetComponent<UIGamePlayController>();
        // The links go both ways: castle and spawner each get the controller, and it gets them.
        ui.MusicGamePlay = u.GetComponent<AudioSource>();
        ui.castle = castle;
        castle._UIGamePlay = ui;
        ui.spawnEnemy = sp;
        sp._UIGamePlay = ui;
        ui.pointMid = mid;
        ui.pointSkillWin = Obj("pointSkillWin", mid, -2.4f, -2.2f).transform;
        // This overload makes a new sprite with a BoxCollider under pointMid and records it in a
        // Buttons list on the UI object, so Tap accepts OnclickPause only while btnPause is active
        // and its collider on.
        ui.btnPause = Button(ui, "OnclickPause", "btnPause", mid);
        ui.spriteTimeScale = Sprite("btnSpeed", mid);
        // The existing sprite has no collider yet, so Button adds a BoxCollider to it.
        Button(ui, "OnclickTimeScale", ui.spriteTimeScale);
        ui.spriteAuto = Sprite("btnAuto", mid);
        Button(ui, "ChangeAuto", ui.spriteAuto);
        ui.textMeshCoinStage = Text("coinStage", mid, "0");
        // A tagged marker under the coin readout; as its child it follows wherever the readout
        // goes.
        Obj("posCoin", ui.textMeshCoinStage).tag = "posCoin";
        ui.clipMP = Add<tk2dClippedSprite>("mp", mid);
        ui.clipMP.transform.localPosition = new Vector3(0f, 2.6f, 0f);
        Obj("posMP", ui.clipMP).tag = "posMP";
        ui.textMP = textMP;
        ui.totem = Off(Sprite("totem", mid).gameObject);
        ui.heroCards = Many(4, i =>
        {
            HeroesCardGamePlay c = Add<HeroesCardGamePlay>("Card" + i, mid);
            // x = -1.8 + 1.2i puts the four cards at -1.8, -0.6, 0.6 and 1.8, centred on the
            // camera, at y -2.6.
            c.transform.localPosition = new Vector3(-1.8f + i * 1.2f, -2.6f, 0f);
            c.gameObject.AddComponent<tk2dSprite>();
            c.typeOfCard = i;
            c.UIGamePlay = ui;
            // The card's button goes with its frame, which an empty card hides.
            c.spriteFrame = Sprite("frame", c);
            // The collider is added before Button runs, so Button finds it and adds none, and
            // c.collider is the very collider that Tap checks before it accepts a tap.
            c.collider = c.spriteFrame.gameObject.AddComponent<BoxCollider>();
            // Index i ties this entry to one card: "UIGamePlay OnclickSkillHeroes 2" is accepted
            // only through card 2's frame.
            Button(ui, "OnclickSkillHeroes", c.spriteFrame, i);
            c.spriteHero = Sprite("icon", c.spriteFrame);
            c.textMeshLevel = Text("level", c.spriteFrame);
            c.Full = Obj("full", c);
            // The cooldown mask starts hidden, and the cooldown number under it is hidden with it.
            c.Layermask = Off(Obj("mask", c, typeof(tk2dClippedSprite)));
            c.textmeshNumber = Text("cooldown", c.Layermask);
            return c;
        });
    }

    // A Spine animation that plays anim from Start.
    static SkeletonAnimation Skel(GameObject go, string anim, bool loop)
    {
        SkeletonAnimation s = go.AddComponent<SkeletonAnimation>();
        s.loop = loop;
        s.AnimationName = anim;
        return s;
    }

    // A floating number: type 0 "+n" (MP), 1 "-n" (damage).
    static GameObject Number(string name, int type)
    {
        // With a null path the prefab is not registered for Resources.Load; it is reached only
        // through the returned object.
        return Prefab(null, name, r =>
        {
            TextMeshController t = r.AddComponent<TextMeshController>();
            t.type = type;
            t.textMesh = r.AddComponent<tk2dTextMesh>();
        });
    }

    // A coin (0), diamond (1) or MP (2) that flies to its readout.
    static GameObject Drop(string name, int type)
    {
        return Prefab(null, name, r => r.AddComponent<AllDropController>().type = type);
    }

    // typeItemDrop 0 rolls and grants its drop; 1 only shows what the win and lose screens give it.
    static GameObject ItemDropP(string path, string name, int typeItemDrop)
    {
        // Only the show variants get a path; the granting variants are handed to the enemies
        // directly.
        return Prefab(path, name, r =>
        {
            ItemDrop d = r.AddComponent<ItemDrop>();
            d.typeItemDrop = typeItemDrop;
            d.spriteBG = Sprite("bg", r);
            d.spriteItem = Sprite("icon", r);
        });
    }

    static GameObject SoulDropP(string path, string name, int typeItemDrop)
    {
        return Prefab(path, name, r =>
        {
            SoulHeroDrop d = r.AddComponent<SoulHeroDrop>();
            d.typeItemDrop = typeItemDrop;
            d.spriteItem = Sprite("icon", r);
            d.textMeshNumber = Text("number", r);
        });
    }

    // A bullet (BulletController type: 0 plain, 1 armor down, 2 freeze, 3 sheep) flying straight.
    static GameObject Bullet(string name, int type)
    {
        return Prefab(null, name, r =>
        {
            r.layer = LayerMask.NameToLayer("Bullet");
            r.AddComponent<tk2dSprite>();
            r.AddComponent<BulletController>().type = type;
            // With no gravity the body keeps whatever velocity it is given.
            r.AddComponent<Rigidbody2D>().gravityScale = 0f;
            r.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.2f);
        });
    }

    // An effect that goes when its animation ends; CompleteSkeletonAnim type 0 only shows, 3 to 9 hit.
    static GameObject Effect(string path, string name, int type)
    {
        return Prefab(path, name, r =>
        {
            CompleteSkeletonAnim c = r.AddComponent<CompleteSkeletonAnim>();
            c.type = type;
            // The animation does not loop, so it ends once and the effect goes.
            c.skeleton = Skel(r, "animation", false);
        });
    }

    static void Prefabs()
    {
        // Kept in a field for Scene; the damage number stays local and goes to each enemy.
        textMP = Number("TextMP", 0);
        GameObject dmg = Number("TextDamage", 1);
        GameObject coin = Drop("Coin", 0), diamond = Drop("Diamond", 1), mp = Drop("MP", 2);
        GameObject item = ItemDropP(null, "ItemDrop", 0), soul = SoulDropP(null, "SoulHeroDrop", 0);
        // These two are built only to be loaded by path; their return values are not kept.
        ItemDropP("ItemDropShow", "ItemDropShow", 1);
        SoulDropP("SoulHeroDropShow", "SoulHeroDropShow", 1);
        Prefab("ItemOnHead", "ItemOnHead", r => r.AddComponent<tk2dSprite>());
        Prefab("UIGamePlay/systemStart", "systemStart", r =>
        {
            SystemStartController s = r.AddComponent<SystemStartController>();
            s.spriteTotem = Sprite("totem", r);
            s.textMeshNameTotem = Text("name", r);
            s.textMeshLevelTotem = Text("level", r);
            s.textMeshDesTotem = Text("des", r);
            // This Button overload makes a button under the prefab root and registers it for the
            // root's own handler, which SendMessage finds on SystemStartController.
            Button(r, "OnclickChange", "btnChange", r);
            Button(r, "OnclickAttack", "btnAttack", r);
        });
        Prefab("UIGamePlay/systemPause", "systemPause", r =>
        {
            SystemPauseController s = r.AddComponent<SystemPauseController>();
            s.spriteSound = Sprite("btnSound", r);
            Button(r, "OnclickBtnSound", s.spriteSound);
            Button(r, "OnclickContinue", "btnContinue", r);
            s.btnReplay = Button(r, "OnclickReplay", "btnReplay", r);
            Button(r, "OnclickHome", "btnHome", r);
        });
        Prefab("UIGamePlay/systemWin", "systemWin", r =>
        {
            SystemWinController s = r.AddComponent<SystemWinController>();
            // The stars grow from nothing, one for each star won.
            s.StarsLight = Many(3, i => { GameObject g = Sprite("star" + i, r).gameObject; g.transform.localScale = Vector3.zero; return g; });
            s.btnNext = Button(r, "OnclickNext", "btnNext", r);
            s.btnReplay = Button(r, "OnclickReplay", "btnReplay", r);
            s.btnWatchDouble = Button(r, "OnClickDoubleGold", "btnWatchDouble", r);
            Button(r, "OnclickHome", "btnHome", r);
            s.pointItem = Obj("pointItem", r, 0f, -1f).transform;
            s.textMeshCoin = Text("coin", r);
            s.textMeshCoinBonus = Off(Text("coinBonus", r));
            s.textMeshDiamond = Text("diamond", r);
            s.textMeshDiamondBonus = Off(Text("diamondBonus", r));
        });
        Prefab("UIGamePlay/systemLose", "systemLose", r =>
        {
            SystemLoseController s = r.AddComponent<SystemLoseController>();
            s.btnReplay = Button(r, "OnclickReplay", "btnReplay", r);
            Button(r, "OnclickHome", "btnHome", r);
            s.pointItem = Obj("pointItem", r, 0f, -1f).transform;
            s.textMeshCoin = Text("coin", r);
            s.textMeshCoinBonus = Off(Text("coinBonus", r));
            s.textMeshDiamond = Text("diamond", r);
            s.textMeshDiamondBonus = Off(Text("diamondBonus", r));
        });
        // Arrow and Bullet are both type 0; Arrow is kept for the crossbow and Bullet for the
        // heroes.
        arrow = Bullet("Arrow", 0);
        GameObject shot = Bullet("Bullet", 0), armor = Bullet("BulletReduceArmor", 1);
        // cheat is type 3, the bullet that turns an enemy into a sheep.
        GameObject freeze = Bullet("BulletFreeze", 2), cheat = Bullet("BulletCheat", 3);
        // Item 9's thunder hits once where it falls and stuns.
        Effect("Effect/EffThunder", "EffThunder", 3);
        GameObject show = Effect(null, "EffShow", 0);
        // Each hero's skill: a bullet (0, 2), an effect on each enemy or at random spots (1, 3, 10),
        // an effect that hits by its type (4, 5, 7, 9); 6 fires bullets, 8 heals the castle.
        GameObject[] skill = { shot, show, shot, show, Effect(null, "EffBladeFury", 4), Effect(null, "EffWineStorm", 5),
            null, Effect(null, "EffCrystalNova", 7), null, Effect(null, "EffDemonicPower", 9), show };
        // Eleven heroes, one for each entry of skill.
        for (int i = 0; i < 11; i++)
        {
            // Each hero gets a SkeletonDataAsset registered at "SkeletonHeroes/" plus its id, next
            // to its prefab at "HeroesGamePlay/" plus its id.
            UnityHost.RegisterResource("SkeletonHeroes/" + i, new SkeletonDataAsset { name = "Hero" + i });
            Prefab("HeroesGamePlay/" + i, "Hero" + i, r =>
            {
                HeroesBattleGameplay h = r.AddComponent<HeroesBattleGameplay>();
                h.typeHeroes = i;
                h.skeletonHeroes = Skel(r, "stand", true);
                h.pointAttack = Obj("pointAttack", r, 0.5f, 0f).transform;
                h.bulletPrefab = shot;
                // Hero 6's attack2 rains bullets that only show; the hits come from the hero.
                h.bullet2Prefab = i == 6 ? show : shot;
                // Heroes 6 and 8 get null here, as their entries in skill are null.
                h.skillPrefab = skill[i];
                h.bulletReduceArmor = armor;
                h.bulletFreeze = freeze;
                h.bulletCheat = cheat;
            });
        }
        // Indices 0 to 28 become "Enemy/0" to "Enemy/28"; index 29 becomes "Enemy/sheep", named
        // Sheep.
        for (int i = 0; i < 30; i++)
        {
            // Declared inside the loop, so each prefab's builder keeps its own value.
            bool sheep = i == 29;
            Prefab("Enemy/" + (sheep ? "sheep" : i.ToString()), sheep ? "Sheep" : "Enemy" + i, r =>
            {
                Spine.EnemyController e = r.AddComponent<Spine.EnemyController>();
                // A body standing on its position, tall enough for shots aimed at its feet.
                BoxCollider2D box = r.AddComponent<BoxCollider2D>();
                box.size = new Vector2(0.8f, 1.4f);
                // With the 0.3 offset the box reaches from 0.4 below the position to 1.0 above it,
                // and the HP bar at 0.8 lies within it.
                box.offset = new Vector2(0f, 0.3f);
                e.skeleton = Skel(r, sheep ? "idle" : "walk", true);
                e.clipHP = Add<tk2dClippedSprite>("hp", r);
                e.clipHP.transform.localPosition = new Vector3(0f, 0.8f, 0f);
                // Every enemy shares the same damage number and drop prefabs built above.
                e.textDamage = dmg;
                e.coinDrop = coin;
                e.diamondDrop = diamond;
                e.mpDrop = mp;
                e.itemDrop = item;
                e.soulDrop = soul;
            });
        }
    }
}
