// The map scene and the panels and popups that it opens.
using System;
using Spine.Unity;
using UnityEngine;
using static Build;

public static class SelectMapScene
{
    public static void Scene()
    {
        Camera cam = Add<Camera>("Main Camera", null);
        // Tagged MainCamera so Unity's Camera.main finds it. At z = -10 it sits in front of the
        // stages, which are at z 0.
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(-0.2f, 0f, -10f);
        CameraSelectMapController cm = cam.gameObject.AddComponent<CameraSelectMapController>();
        // pointMid is a child of the camera at its center. The counters and both button bars are
        // parented to it, so they stay on screen as the camera moves. Every stage also gets a
        // reference to it.
        Transform mid = Obj("pointMid", cam, 0f, 0f).transform;
        SelectMapController s = Add<SelectMapController>("SelectMap", null);
        s.MusicSelectMap = s.gameObject.AddComponent<AudioSource>();
        s.pointMid = mid;
        s.textMeshCoin = Text("coins", mid);
        s.textMeshDiamond = Text("diamonds", mid);
        s.textMeshStars = Text("stars", mid);
        // The top bar and the lower bar (the panels 0 to 6), clear of the stages in the middle.
        string[] top = { "btnSound", "btnAddCoin", "btnAddDiamond", "btnMonthCard", "btnGoblinMine", "btnTakeItem", "btnRate", "btnGiftCode", "btnGift" };
        // top and onTop are read in pairs by index, so they must keep the same length and order:
        // the nine entries that Many(9) expects.
        string[] onTop = { "OnclickBtnSound", "OnclickAdd", "OnclickAdd", "OnclickMonthCard", "OnclickGoblinMine", "OnclickTakeItem", "RateGame", "OpenGiftCode", "OnclickGiftVideo" };
        // Buttons sit 1.2 apart, from x = -5 (btnSound) to x = 4.6 (btnGift), at y = 4.3. The last
        // argument tells the two OnclickAdd buttons apart: btnAddCoin passes 0, btnAddDiamond
        // passes 1, and every other button passes -1.
        GameObject[] bar = Many(9, i => Button(s, onTop[i], Obj(top[i], mid, i * 1.2f - 5f, 4.3f, typeof(tk2dSprite)), i == 1 ? 0 : i == 2 ? 1 : -1));
        // The bar indices follow the top array: 0 is btnSound and 8 is btnGift. Reordering top
        // changes which buttons these fields receive.
        s.spriteSound = bar[0].GetComponent<tk2dSprite>();
        string[] lower = { "btnHero", "btnTalent", "btnTotem", "btnCastle", "btnEquipment", "btnChest", "btnMission" };
        // Seven buttons centered from x = -3.6 to 3.6 at y = -4.3, all calling OnclickBtnLower
        // with their index. The order hero, talent, totem, castle, equipment, chest, mission is
        // the same as the panels SelectMap/0 to SelectMap/6 built in Prefabs.
        GameObject[] low = Many(7, i => Button(s, "OnclickBtnLower", Obj(lower[i], mid, i * 1.2f - 3.6f, -4.3f), i));
        // low[5] is btnChest, low[3] is btnCastle and low[0] is btnHero.
        s.btnPub = low[5].transform;
        s.btnCastle = low[3].transform;
        s.btnHero = low[0].transform;
        s.pointRedCastle = Obj("redCastle", s.btnCastle);
        s.pointRedMission = Obj("redMission", mid);
        s.Gift = bar[8];
        s.Gift.AddComponent<RotateController>().typeMove = 1; // the gift button bobs
        // The dragon island is created inactive at the scene root; only its button is set up here.
        s.DragonIsland = Button(s, "OnclickDragonIsland", Off(Obj("DragonIsland", null)));
        // Scenes.Noti must already be set, which RegisterAll ensures by running Shared before any
        // scene is registered.
        s.Noti = Scenes.Noti;
        // Builds 120 stages named Stage1 to Stage120, with idStg 0 to 119. Each steps 0.54 to the
        // right and zigzags: even i at y = -0.3, odd i at 0.3. So Stage1 is at (0, -0.3), Stage2
        // at (0.54, 0.3) and Stage120 at x = 64.26.
        StageController[] st = Many(120, i =>
        {
            StageController n = Add<StageController>("Stage" + (i + 1), null);
            n.transform.position = new Vector3(i * 0.54f, i % 2 * 0.6f - 0.3f, 0f);
            n.idStg = i;
            n.spriteStg = n.gameObject.AddComponent<tk2dSprite>();
            n.textMeshStage = Text("label", n);
            n.pointMid = mid;
            n.CMRSelectMap = cm;
            Button(n, "OnclickMyseft", n);
            return n;
        });
        // Only the first two stages' transforms are handed to the map controller.
        s.stage1 = st[0].transform;
        s.stage2 = st[1].transform;
    }

    // A panel prefab: its controller on the root, a board and its close button; Noti where it has one.
    static GameObject Panel<T>(string path, string name, Action<T, GameObject> fill) where T : Component
    {
        // Adds T to the root, then a board child carrying a btnClose collider that is wired to
        // OnclickClose on the root. board, btnclose and Noti are set only when T has a public
        // field with exactly that case-sensitive name, because Type.GetField without flags finds
        // only public fields. fill runs last, so its body can rely on those fields, as the chest
        // panel does with btnclose.
        return Prefab(path, name, r =>
        {
            T c = r.AddComponent<T>();
            GameObject b = Obj("board", r);
            if (typeof(T).GetField("board") != null) Set(c, "board", b);
            BoxCollider close = Add<BoxCollider>("btnClose", b);
            if (typeof(T).GetField("btnclose") != null) Set(c, "btnclose", close);
            Button(r, "OnclickClose", close);
            if (typeof(T).GetField("Noti") != null) Set(c, "Noti", Scenes.Noti);
            fill(c, b);
        });
    }

    // A row naming a hero: frame, icon, level and name, and its in-battle mark.
    static void HeroRow(GameObject r, out tk2dSprite frame, out tk2dSprite icon, out tk2dTextMesh level, out tk2dTextMesh name, out GameObject battle)
    {
        // The out parameters write straight into the caller's fields, so the hero rows and
        // equipment rows share the same child names.
        frame = Sprite("frame", r);
        icon = Sprite("icon", r);
        level = Text("level", r);
        name = Text("name", r);
        battle = Off(Obj("battle", r));
    }

    // An item tile (InfoItemController); typeClick 0 opens equip info, 1 bag info, 2 ticks it.
    static GameObject ItemTile(int typeClick, string name)
    {
        // Each call makes a separate prefab; the tile, row, bag and pick variants differ only in
        // typeClick and name.
        return Prefab(null, name, r =>
        {
            InfoItemController c = r.AddComponent<InfoItemController>();
            c.typeClick = typeClick;
            c.spriteBG = Sprite("bg", r);
            c.spriteItem = Sprite("icon", r);
            c.systemStar = Obj("stars", r);
            // Five stars, star0 to star4, under the stars child, so hiding systemStar hides them
            // all.
            c.star = Many(5, i => Sprite("star" + i, c.systemStar));
            c.imgTicked = Off(Obj("ticked", r));
            Button(r, "OnclickItem", r);
        });
    }

    public static void Prefabs()
    {
        Prefab("SelectMap/IconBattle", "IconBattle", r => { });
        // The four tile prefabs are made once and shared: tile and rowTile both use typeClick 0,
        // bagTile uses 1, and pick serves both the item upgrade and its bag.
        GameObject tile = ItemTile(0, "Item"), rowTile = ItemTile(0, "RowItem"), bagTile = ItemTile(1, "BagTile"), pick = ItemTile(2, "PickTile");

        // 0: heroes
        Panel<SystemHeroesController>("SelectMap/0", "Heroes", (c, b) => c.boardHero = Many(11, i =>
        {
            // Eleven rows with idHr 0 to 10. Each row passes its index to OnclickHeroes, and the
            // array of rows becomes boardHero.
            HeroesInfoController h = Add<HeroesInfoController>("Hero" + i, b);
            h.idHr = i;
            HeroRow(h.gameObject, out h.spriteFrame, out h.spriteHr, out h.textMeshLevel, out h.textMeshNameHero, out h.battle);
            h.spriteSkills = Many(3, j => Sprite("skill" + j, h));
            h.lockSkills = Many(3, j => Obj("lock" + j, h));
            Button(c, "OnclickHeroes", h, i);
            return h.gameObject;
        }));
        Panel<InfoHeroesController>("SelectMap/InfoHeroes", "InfoHeroes", (c, b) =>
        {
            c.LockHeroes = Obj("locked", b);
            c.allSkill = Obj("skills", b);
            c.spriteSkills = Many(3, j => Sprite("skill" + j, c.allSkill));
            c.lockSkills = Many(3, j => Obj("lock" + j, c.allSkill));
            c.spriteFrame = Sprite("frame", b);
            c.spriteHr = Sprite("card", b);
            c.stars = Many(5, j => Sprite("star" + j, b));
            c.textMeshLevel = Text("level", b);
            c.textMeshSoulStone = Text("soulStones", b);
            c.clipStone = Add<tk2dClippedSprite>("stoneBar", b);
            c.textMeshprice = Text("price", b);
            string[] stat = { "attack", "speed", "crit", "armorPen" };
            c.textMeshInfo = Many(4, j => Text(stat[j], b));
            c.textMeshInfoNext = Many(4, j => Text(stat[j] + "Next", b));
            c.btnUpgrade = Button(c, "OnclickUpgradeLevelHr", "btnUpgrade", b).transform;
            c.btnEvovel = Button(c, "OnclickEvolve", "btnEvolve", b).transform;
            Button(c, "OnclickBack", "btnBack", b);
            Button(c, "OnclickNext", "btnNext", b);
            Button(c, "OnclickUpgradeSkill", "btnSkills", c.allSkill);
            c.skeletonHeroes = Add<SkeletonAnimation>("hero", b);
        });
        Panel<UpgradeSkillController>("SelectMap/UpgradeSkill", "UpgradeSkill", (c, b) =>
        {
            // The three rows reuse the child names icon, name, des, level, lock and btnUpgrade,
            // told apart only by their parent row.
            GameObject[] row = Many(3, j => Obj("skill" + j, b));
            c.spriteSkill = Many(3, j => Sprite("icon", row[j]));
            c.nameSkill = Many(3, j => Text("name", row[j]));
            c.textMeshDesSkill = Many(3, j => Text("des", row[j]));
            c.textMeshLevelSkill = Many(3, j => Text("level", row[j]));
            c.btnUpgrade = Many(3, j => Add<BoxCollider>("btnUpgrade", row[j]));
            for (int j = 0; j < 3; j++)
            {
                // The upgrade colliders start disabled, and each passes its row index, 0 to 2, to
                // OnclickUpgrade.
                c.btnUpgrade[j].enabled = false;
                Button(c, "OnclickUpgrade", c.btnUpgrade[j], j);
            }
            // The price text is a child of the upgrade button, not of the row.
            c.textMeshprice = Many(3, j => Text("price", c.btnUpgrade[j]));
            c.lockSkills = Many(3, j => Obj("lock", row[j]));
        });

        // 1: talents
        Panel<SystemTalentController>("SelectMap/1", "Talents", (c, b) =>
        {
            // Sixteen talents in a 4 by 4 grid: i % 4 gives the column and the integer i / 4 the
            // row, so talent5 sits at (1, -1) and talent15 at (3, -3).
            c.posIconSkillTree = Many(16, i => Obj("talent" + i, b, i % 4 * 1f, -(i / 4) * 1f, typeof(tk2dSprite), typeof(BoxCollider)));
            c.boxPrice = Many(16, i => Obj("box", c.posIconSkillTree[i]));
            c.textMeshlevelTalent = Many(16, i => Text("level", c.boxPrice[i]));
            c.selected = Sprite("selected", b).gameObject;
            c.spriteIcon = Sprite("icon", b);
            c.textMeshStars = Text("stars", b);
            c.textMeshNameSkill = Text("name", b);
            c.textmeshDes = Text("des", b);
            c.textMeshUpgrade = Text("upgrade", b);
            // Each talent passes its index to OnclickTalent. That index is the same one used in
            // posIconSkillTree, boxPrice and textMeshlevelTalent.
            for (int i = 0; i < 16; i++) Button(c, "OnclickTalent", c.posIconSkillTree[i], i);
            Button(c, "OnclickUpgrade", "btnUpgrade", b);
            Button(c, "OnclickReset", "btnReset", b);
        });

        // 2: totems
        Panel<SystemTotemController>("SelectMap/2", "Totems", (c, b) =>
        {
            // Six totems in one row, one unit apart; each passes its index to OnclickTotem below.
            c.posTotem = Many(6, i => Obj("totem" + i, b, i * 1f, 0f).transform);
            c.textMeshLevelTotem = Many(6, i => Text("level", c.posTotem[i]));
            c.Selected = Sprite("selected", b).gameObject;
            c.textMeshDesTotem = Text("des", b);
            c.textMeshPrice = Text("price", b);
            for (int i = 0; i < 6; i++) Button(c, "OnclickTotem", c.posTotem[i], i);
            Button(c, "OnclickUpgradeTotem", "btnUpgrade", b);
        });

        // 3: castle
        Panel<SystemCastleController>("SelectMap/3", "Castle", (c, b) =>
        {
            string[] stat = { "attack", "defense", "hp" };
            c.Next = Obj("next", b);
            c.textMeshLevelCastle = Text("level", b);
            c.textMeshInfoCastle = Many(3, i => Text(stat[i], b));
            // The three gain texts follow the stat order and sit under next, so deactivating next
            // hides them together.
            c.textMeshIncrease = Many(3, i => Text(stat[i] + "Gain", c.Next));
            c.textMeshPrice = Text("price", b);
            c.PosEff = Obj("posEff", b).transform;
            c.btnUpgrade = Button(c, "OnclickUpgrade", "btnUpgrade", b).transform;
        });

        // 4: equipment, the hero's equip popup, its bag and the item upgrade
        Panel<SystemItemController>("SelectMap/4", "Equipment", (c, b) => c.HeroesItemCon = Many(11, i =>
        {
            // The same eleven-hero layout as panel 0, with six slots per row. Every row gets
            // rowTile as its item prefab.
            HeroesItemController h = Add<HeroesItemController>("Hero" + i, b);
            h.idHr = i;
            HeroRow(h.gameObject, out h.spriteFrame, out h.spriteHr, out h.textMeshLevel, out h.textMeshNameHero, out h.battle);
            h.Item = rowTile;
            h.BG_Item = Many(6, j => Obj("slot" + j, h));
            Button(c, "OnclickHeroes", h, i);
            return h;
        }));
        Prefab("SelectMap/InfoEquipItem", "EquipItem", r =>
        {
            InfoEquipItemController c = r.AddComponent<InfoEquipItemController>();
            c.Item = tile;
            // Each slot is itself a button that passes its index, 0 to 5, to OnclickBoxItem.
            c.BG_Item = Many(6, i => Button(r, "OnclickBoxItem", Obj("slot" + i, r), i));
            c.Info = Off(Obj("info", r));
            // ItemInfo fills the same set of detail fields that the bag popup uses below.
            ItemInfo(c.Info, out c.spriteBG, out c.SpriteIconInfo, out c.starsInfo, out c.textMeshNameItemInfo, out c.textMeshDesItemInfo);
            Button(r, "OnclickTakeOff", "btnTakeOff", c.Info);
            Button(r, "OnclickUpgrade", "btnUpgrade", c.Info);
            Button(r, "OnclickClose", "btnClose", r);
        });
        Prefab("SelectMap/BagItem", "BagItem", r =>
        {
            SystemBagItemController c = r.AddComponent<SystemBagItemController>();
            c.ItemBag = bagTile;
            // The bag scrolls, and its tiles go under the items child, which is held as BG_Item.
            c.Scroll = r.AddComponent<tk2dUIScrollableArea>();
            c.BG_Item = Obj("items", r).transform;
            c.Selected = Off(Sprite("selected", r).gameObject);
            c.Info = Off(Obj("info", r));
            ItemInfo(c.Info, out c.spriteBG, out c.SpriteIconInfo, out c.starsInfo, out c.textMeshNameItemInfo, out c.textMeshDesItemInfo);
            Button(r, "OnclickEquip", "btnEquip", c.Info);
            Button(r, "OnclickClose", "btnClose", r);
        });
        Prefab("SelectMap/UpgradeItem", "UpgradeItem", r =>
        {
            SystemUpgradeItemController c = r.AddComponent<SystemUpgradeItemController>();
            c.ItemPrefab = pick;
            c.Noti = Scenes.Noti;
            // Five dedication slots, next to the icon and stars of the item being upgraded.
            c.BG_ItemDedication = Many(5, i => Obj("slot" + i, r));
            c.BG_ItemUpgrade = Sprite("bg", r);
            c.IconItemUpgrade = Sprite("icon", r);
            c.Stars = Many(5, i => Sprite("star" + i, r));
            Button(r, "OnclickBoxItemDedication", "btnDedication", r);
            Button(r, "OnclickUpgradeByCoin", "btnCoin", r);
            Button(r, "OnclickUpgradeByDiamond", "btnDiamond", r);
            Button(r, "OnclickClose", "btnClose", r);
        });
        Prefab("SelectMap/BagItemUpgrade", "BagItemUpgrade", r =>
        {
            BagItemUpgradeController c = r.AddComponent<BagItemUpgradeController>();
            c.Scroll = r.AddComponent<tk2dUIScrollableArea>();
            c.ItemBagUpgrade = pick;
            c.BG_ItemUpgrade = Obj("items", r).transform;
            Button(r, "OnclickOk", "btnOk", r);
        });

        // 5: chests
        GameObject bonus = Prefab(null, "Reward", r =>
        {
            ItemBonus c = r.AddComponent<ItemBonus>();
            c.spriteBG = r.AddComponent<tk2dSprite>();
            c.spriteIcon = Off(Sprite("hero", r));
            c.textMesh = Text("reward", r);
        });
        Panel<SystemChestController>("SelectMap/5", "Chests", (c, b) =>
        {
            // banner1 sits at x = 0; banner2 and banner3 both sit at x = 7.
            c.BGHero1 = Obj("banner1", b, 0f, 0f);
            c.BGHero2 = Obj("banner2", b, 7f, 0f);
            c.BGHero3 = Obj("banner3", b, 7f, 0f);
            c.curPage = Obj("page", b, -0.2f, -2f);
            // OnclickOpen is shared: btnOneTime passes 0 and btnTenTimes passes 1.
            c.pointOneTime = Button(c, "OnclickOpen", "btnOneTime", b, 0).transform;
            Button(c, "OnclickOpen", "btnTenTimes", b, 1);
            // Panel sets btnclose before fill runs, so it can already be read here.
            c.pointClose = c.btnclose.transform;
        });
        Prefab("SelectMap/BonusChest", "BonusChest", r =>
        {
            BonusChestController c = r.AddComponent<BonusChestController>();
            c.skeletonChest = Add<SkeletonAnimation>("chest", r);
            c.box = r.AddComponent<BoxCollider>();
            c.Point = Add<BoxCollider>("rewards", r).transform;
            // The rewards collider starts disabled; it is the target of OnclickOK below.
            c.Point.GetComponent<BoxCollider>().enabled = false;
            c.Btn = Off(Obj("btnAgain", r));
            c.textMeshPrice = Text("price", c.Btn);
            c.textMeshBtn = Text("label", c.Btn);
            c.ItemBonus = bonus;
            c.Noti = Scenes.Noti;
            Button(r, "OnclickOK", c.Point);
            Button(r, "OnclickBtn", c.Btn);
        });

        // 6: missions
        GameObject coin = Prefab(null, "Coin", r => { r.AddComponent<tk2dSprite>(); r.AddComponent<Rigidbody2D>(); });
        GameObject number = Prefab(null, "Number", r => r.AddComponent<TextMeshController>().textMesh = r.AddComponent<tk2dTextMesh>());
        Panel<SystemMissionController>("SelectMap/6", "Missions", (c, b) =>
        {
            c.bnsReward = coin;
            c.textMeshReward = number;
            Many(4, i =>
            {
                // Four missions, typeOfMission 0 to 3, each holding the panel controller in
                // _systemMission. The array Many returns is not kept.
                BonusMissionController m = Add<BonusMissionController>("Mission" + i, b);
                m.typeOfMission = i;
                m._systemMission = c;
                m.texhMeshnameMission = Text("name", m);
                m.textMeshProgress = Text("progress", m);
                m.texhMeshCoin = Text("reward", m);
                m.buttonReceive = Button(m, "OnclickReceive", "btnReceive", m);
                m.textMeshReceive = Text("label", m.buttonReceive);
                return m;
            });
        });

        // Opened from the map's other buttons
        Panel<SystemShopController>("SelectMap/Shop", "Shop", (c, b) =>
        {
            c.spriteCoin = Many(3, i => Sprite("offer" + i, b));
            // Each offer sprite is also a buy button, passing its index 0 to 2.
            for (int i = 0; i < 3; i++) Button(c, "OnclickBuy", c.spriteCoin[i], i);
            Button(c, "RestorePurchase", "btnRestore", b);
        });
        Panel<GetItemController>("SelectMap/GetItem", "GetItem", (c, b) => Button(c, "OnclickGetItem", "btnGetItem", b));
        GameObject got = Prefab(null, "Equip", r =>
        {
            ItemGet c = r.AddComponent<ItemGet>();
            c.spriteBG = r.AddComponent<tk2dSprite>();
            c.spriteItem = Sprite("icon", r);
            c.textMesh = Text("name", r);
        });
        Prefab("SelectMap/BonusGetItem", "BonusGetItem", r =>
        {
            BonusGetItemController c = r.AddComponent<BonusGetItemController>();
            c.skeletonChest = Add<SkeletonAnimation>("chest", r);
            c.box = r.AddComponent<BoxCollider>();
            c.Point = Add<BoxCollider>("rewards", r).transform;
            c.Point.GetComponent<BoxCollider>().enabled = false;
            c.ItemGet = got;
            Button(r, "OnclickOK", c.Point);
        });
        Prefab("SelectMap/SignIn", "SignIn", r =>
        {
            SignInController c = r.AddComponent<SignInController>();
            // Fourteen days in two rows of seven: i % 7 gives the column and the integer i / 7
            // gives a row 1.2 lower. So day8 starts the second row at (0, -1.2). The names run
            // day1 to day14, while the index is 0-based.
            c.posBonus = Many(14, i => Obj("day" + (i + 1), r, i % 7 * 1f, -(i / 7) * 1.2f).transform);
            // Each day's received mark is a child of that day and starts hidden.
            c.imgReceived = Many(14, i => Off(Obj("received", c.posBonus[i])));
            c.Selected = Obj("selected", r);
            c.btnReceive = Button(r, "OnclickReceive", "btnReceive", r);
            c.textMeshbtnReceive = Text("label", c.btnReceive, "Receive");
            Button(r, "OnclickClose", "btnClose", r);
        });
        Prefab("SelectMap/MonthCard", "MonthCard", r =>
        {
            MonthCardController c = r.AddComponent<MonthCardController>();
            // Two cards, passing 0 and 1 to OnclickBtnBuy; their labels follow the same order.
            c.btnBuy = Many(2, i => Button(r, "OnclickBtnBuy", "card" + i, r, i));
            c.textMeshBuy = Many(2, i => Text("label", c.btnBuy[i]));
            Button(r, "OnclickClose", "btnClose", r);
        });
        Prefab("SelectMap/Dragon", "Dragon", r =>
        {
            SelectStageDragon c = r.AddComponent<SelectStageDragon>();
            c.textMeshLevel = Text("stage", r);
            c.btnUpgrade = Button(r, "OnclickStart", "btnStart", r);
            c.txtCostReset = Text("resetCost", r);
            Button(r, "OnClickResetDragon", "btnReset", r);
            Button(r, "OnclickClose", "btnClose", r);
        });
        Prefab("SelectMap/SystemGift", "GiftVideo", r =>
        {
            SystemGiftController c = r.AddComponent<SystemGiftController>();
            // Both reward images start hidden.
            c.bonusSoul = Off(Obj("soul", r, typeof(tk2dSprite)));
            c.bonusDiamond = Off(Obj("diamond", r));
            Button(r, "OnclickWatch", "btnWatch", r);
            Button(r, "OnclickClose", "btnClose", r);
        });

        // Battle setup, opened from a stage, and its packs
        Panel<SystemBattleController>("SelectMap/systemBattle", "Battle", (c, b) =>
        {
            // Eleven cards in rows of six, 1.1 apart: x = i % 6 * 1.1 - 2.75, and y is 0.5 for i
            // below 6, -0.7 after. So card0 is at (-2.75, 0.5), card5 at (2.75, 0.5), and card6
            // starts the second row at (-2.75, -0.7).
            GameObject[] card = Many(11, i =>
            {
                HeroesCardController h = Add<HeroesCardController>("card" + i, b);
                h.transform.localPosition = new Vector3(i % 6 * 1.1f - 2.75f, i < 6 ? 0.5f : -0.7f, 0f);
                h.idCard = i;
                h.spriteFrame = h.gameObject.AddComponent<tk2dSprite>();
                h.boxHero = h.gameObject.AddComponent<BoxCollider>();
                h.imgLock = Obj("lock", h);
                h.stars = Many(5, j => Sprite("star" + j, h));
                Button(c, "OnclickPickHero", h, i);
                return h.gameObject;
            });
            // The tick marks are children of the cards, in the same index order, and start hidden.
            c.imageTickUnit = Many(11, i => Off(Obj("tick", card[i])));
            c.UnitSelected = Many(4, i =>
            {
                // Four battle slots, idBattle 0 to 3, start hidden and pass their index to
                // OnclickHeroesSelected.
                HeroesSelectedController u = Off(Add<HeroesSelectedController>("slot" + i, b));
                u.idBattle = i;
                u.spriteFrame = u.gameObject.AddComponent<tk2dSprite>();
                u.spriteHero = Sprite("icon", u);
                u.textMeshlevel = Text("level", u);
                Button(c, "OnclickHeroesSelected", u, i);
                return u.gameObject;
            });
            c.pointHeroWin = card[0].transform;
            c.pointHeroZeus = card[1].transform;
            c.pointBattle = Button(c, "OnclickStart", "btnStart", b).transform;
            // The Packs order, Mirana then Miss, matches the pack types 0 and 1 built just below.
            c.Packs = new[] { Button(c, "OnclickPackMirana", Obj("btnPackMirana", b, -1f, -2f)), Button(c, "OnclickPackMiss", Obj("btnPackMiss", b, 1f, -2f)) };
        });
        Pack("SelectMap/packMirana", "PackMirana", 0);
        Pack("SelectMap/packMiss", "PackMiss", 1);
    }

    static void Pack(string path, string name, int type)
    {
        // typePack is the only thing that differs between the two pack prefabs.
        Prefab(path, name, r =>
        {
            r.AddComponent<SystemPackController>().typePack = type;
            Button(r, "OnclickBuyPack", "btnBuy", r);
            Button(r, "OnclickClose", "btnClose", r);
        });
    }

    // An item's details: background, icon, five stars, name and description.
    static void ItemInfo(GameObject info, out tk2dSprite bg, out tk2dSprite icon, out tk2dSprite[] stars, out tk2dTextMesh name, out tk2dTextMesh des)
    {
        // Child names under info are bg, icon, star0 to star4, name and des.
        bg = Sprite("bg", info);
        icon = Sprite("icon", info);
        stars = Many(5, i => Sprite("star" + i, info));
        name = Text("name", info);
        des = Text("des", info);
    }
}
