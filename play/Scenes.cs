/*
 * Builds both scenes in code through Engine.LoadScene. Scene 0 puts the services that other
 * scripts reach through static Inst fields on one object. Scene 1 builds the cameras, the HUD and
 * its panels under the UI camera, the pools, the hero and its helpers, one object carrying every
 * manager, sound, and the town triggers. Each builder creates the objects, adds components, then
 * assigns the fields those components read, using reflection through Set where a field may not be
 * public. Order matters in places: the hero exists before csSpawn, which reads the Player-tagged
 * object's x.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes of the game, built as the editor would have laid them out: the boot scene
/// (kept for the whole run) and the game scene, with every field the scene sets wired in.
/// The UI sits around the UI camera at y = 1000; the hero walks from x = 0.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// World y of the UI camera and the ui root; panels parked at local y 1000 under that root sit
    /// at world y 2000.
    /// </summary>
    public const float UiY = 1000;

    public static void Boot() => Engine.LoadScene(0, () =>
    {
        var boot = new GameObject("boot");
        boot.AddComponent<csData>();
        boot.AddComponent<Linguist>();
        boot.AddComponent<csAnalytics>();
        boot.AddComponent<csLicense>();
        boot.AddComponent<csAdManager>();
        Child(boot.transform, "push").AddComponent<csPush>();
    });

    public static void Game() => Engine.LoadScene(1, () =>
    {
        // Tagged MainCamera so Camera.main finds it; csHUDManager maps world points through its
        // viewport onto the UI camera.
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(1, 1, -10);
        cam.AddComponent<Camera>();
        // csCamera gets its playerSc only once the hero exists further down.
        var camSc = cam.AddComponent<csCamera>();
        var uiCam = new GameObject("UI Camera");
        uiCam.transform.position = new Vector3(0, UiY, 0);
        uiCam.AddComponent<Camera>();
        uiCam.AddComponent<UICamera>();

        // The HUD: always in view.
        Transform ui = Child(null, "ui").transform;
        ui.position = new Vector3(0, UiY, 0);
        // Created before the pool object, the order csHUDRoot needs so hudRoot is set when the HUD
        // pool is filled.
        Child(ui, "hudRoot").AddComponent<csHUDRoot>();
        var pool = new GameObject("pool").AddComponent<csObjectPool>();
        // Ten hit labels are pooled for csHUDManager's floating numbers; the coin, sprite,
        // projectile and particle pools are given an amount of 0.
        pool.hudList = Pool(Prefab("hit", typeof(UILabel)), 10);
        pool.coinList = Pool(Prefab("coin", typeof(tk2dSprite), typeof(csCoin)), 0);
        pool.spritePool = Pool(Prefab("sprite", typeof(tk2dSprite)), 0);
        pool.projectileList = new csObjectPool.Pool[3];
        for (int i = 0; i < 3; i++)
        {
            // Three projectile templates, projectile1 to projectile3, each with a 0.5 by 0.5
            // collider.
            var arrow = Prefab("projectile" + (i + 1), typeof(csProjectile), typeof(Collider2D));
            arrow.GetComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
            pool.projectileList[i] = Pool(arrow, 0);
        }
        pool.particleList = new[] { Pool(Prefab("explosion", typeof(ParticleSystem)), 0), Pool(Prefab("heal", typeof(ParticleSystem)), 0) };

        // The hero and the helpers that follow it.
        var hero = new GameObject("hero") { tag = "Player" };
        // The hero stays at the origin, so csSpawn, added later, starts its row at 0 + 9 = 9.
        var player = hero.AddComponent<csPlayer>();
        hero.AddComponent<csStat>();
        var ring = hero.AddComponent<csRing>();
        var neck = hero.AddComponent<csNecklace>();
        hero.AddComponent<Collider2D>();
        // csUnit takes a child named root as the body and its sprite, and the first csWeapon below
        // the unit as its weapon.
        Child(hero.transform, "root", typeof(tk2dSprite), typeof(Renderer));
        Child(hero.transform, "aura").SetActive(false);
        Child(hero.transform, "weapon", typeof(csWeapon));
        camSc.playerSc = player;
        var npcs = new csNPC[4];
        for (int i = 0; i < 4; i++)
        {
            // Index 0 is the angel, 1 to 3 are helper1 to helper3; csStat and Animation are added
            // before csNPC.
            var npc = Child(hero.transform, i == 0 ? "angel" : "helper" + i, typeof(csStat), typeof(Animation));
            // The four trail the hero: angel at (-1, 1.5), helper1 at (-1.5, 0.3), helper2 at (-2,
            // 0.3), helper3 at (-2.5, 0.3).
            npc.transform.localPosition = new Vector3(-1 - i * 0.5f, i == 0 ? 1.5f : 0.3f, 0);
            npcs[i] = npc.AddComponent<csNPC>();
            if (i == 0) npc.AddComponent<csAngel>();
            else Child(Child(npc.transform, "Body").transform, "point");
            // All four start inactive; the array still reaches csNPCManager through
            // npcManager.npcs.
            npc.SetActive(false);
        }

        // The game object and its managers.
        var game = new GameObject("game");
        var gc = game.AddComponent<csGameController>();
        var move = game.AddComponent<csMove>();
        var spawn = game.AddComponent<csSpawn>();
        var gauge = game.AddComponent<csGaugeManager>();
        var skill = game.AddComponent<csSkillManager>();
        var boss = game.AddComponent<csBossManager>();
        var item = game.AddComponent<csItemManager>();
        var score = game.AddComponent<csScoreManager>();
        var npcManager = game.AddComponent<csNPCManager>();
        game.AddComponent<csHUDManager>();
        game.AddComponent<csInfo>();
        // Unit adds csEnemy only to an object named enemy; csSpawn.GetEnemy clones this template
        // for each new pooled enemy.
        spawn.enemyPrefab = Unit(Prefab("enemy"));
        // Named boss, so Unit skips csEnemy; csBoss, itself a csEnemy, is added once instead, and
        // the boss stays inactive until csSpawn.SummonBoss turns it on.
        var bossGo = Unit(new GameObject("boss"));
        spawn.bossSc = bossGo.AddComponent<csBoss>();
        bossGo.SetActive(false);
        // skillPool is written through Set, which reaches non-public fields as well.
        Set(skill, "skillPool", new[] { new csSkillManager.Pool { pooledObject = Prefab("skill", typeof(ParticleSystem)) } });
        npcManager.npcs = npcs;
        gc.playerSc = player; gc.moveSc = move; gc.spawnSc = spawn; gc.itemSc = item; gc.scoreSc = score;

        var sound = new GameObject("sound").AddComponent<csSoundManager>();
        // Four channels over twelve 0.3-second clips named sfx0 to sfx11.
        sound.channelCount = 4;
        sound.clips = new AudioClip[12];
        for (int i = 0; i < 12; i++) sound.clips[i] = new AudioClip("sfx" + i, 0.3f);
        var music = new GameObject("music").AddComponent<csMusic>();
        // source and bgms also go through Set; the source starts on bgms[0], the town music.
        Set(music, "source", music.gameObject.AddComponent<AudioSource>());
        var bgms = new[] { new AudioClip("bgm town", 60), new AudioClip("bgm battle", 60) };
        Set(music, "bgms", bgms);
        music.GetComponent<AudioSource>().clip = bgms[0];

        // The town's trigger boxes and the tap area under the UI camera (all but the top bar).
        new GameObject("Chara").AddComponent<Collider2D>().transform.position = new Vector3(3, 0, 0);
        // The Chara box at x = 3 and the Helper box at x = 6 lie three and six units ahead of the
        // hero's start at x = 0.
        new GameObject("Helper").AddComponent<Collider2D>().transform.position = new Vector3(6, 0, 0);
        // The tap box is tagged Tap and placed one unit below the UI camera, at y 999, with a size
        // of 20 by 8.
        var tap = new GameObject("tap") { tag = "Tap" }.AddComponent<Collider2D>();
        tap.transform.position = new Vector3(0, UiY - 1, 0);
        tap.size = new Vector2(20, 8);

        // HUD labels and sprites.
        gc.goldLbl = Label(ui, "gold"); gc.gemLbl = Label(ui, "gem"); gc.infoLbl = Label(ui, "info");
        gc.gameOverLbl = Label(ui, "gameOver"); gc.awardLbl = Label(ui, "award"); gc.awardSpr = Sprite(ui, "awardIcon");
        gc.mscVolBarSpr = Sprite(ui, "musicBar"); gc.sfxVolBarSpr = Sprite(ui, "sfxBar");
        score.scoreLbl = Label(ui, "score");
        move.moveXLbl = Label(ui, "distance");
        move.goldenKnightParts = new tk2dSprite[5];
        for (int i = 0; i < 5; i++)
        {
            move.goldenKnightParts[i] = Child(ui, "part" + i, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
            // The five golden knight parts start black; csSpawn marks the same parts on the road
            // as -2 to -6.
            move.goldenKnightParts[i].color = Color.black;
        }
        gauge.gaugeSpr = Sprite(ui, "gauge");
        // The gauge starts empty, matching csGaugeManager's SkillTime of 0 before any step.
        gauge.gaugeSpr.fillAmount = 0;
        item.hpPotionQLbl = Label(ui, "hpPotions"); item.skPotionQLbl = Label(ui, "skillPotions"); item.keyQLbl = Label(ui, "keys");
        player.hpBar = Sprite(ui, "hpBar");
        boss.bossLvlLbl = Label(ui, "bossLevel"); boss.bossBtnSpr = Child(ui, "bossButton", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
        boss.bossBtn = boss.bossBtnSpr.gameObject;
        // csGameController.DropCoin flies its second coin to csCoinDestination's destination; this
        // object sits at local (-7, 4) under the ui root.
        Child(ui, "coinDestination", typeof(csCoinDestination)).transform.localPosition = new Vector3(-7, 4, 0);
        Child(ui, "coupon", typeof(csCoupon)).GetComponent<csCoupon>().mInput = Child(ui, "couponInput", typeof(UIInput)).GetComponent<UIInput>();
        Child(ui, "social", typeof(csSocial));
        // Set turns the int 1 into the enum member of value 1 when the share field is an enum.
        Set(Child(ui, "NATIVE", typeof(csSharingReward)).GetComponent<csSharingReward>(), "share", 1);
        Child(ui, "TWITTER", typeof(csSharingReward), typeof(UILabel));

        // The hero shop, with the skill, ring and necklace windows, opened in the Chara box.
        Transform chara = gc.charaPanel = Child(ui, "charaPanel").transform;
        // At world y 2000 these labels lie 1000 from the UI camera, so Host.Seen skips them while
        // the orthographic size is under 1000, until csGameController.CharaBox(0) brings the panel
        // to 1000.
        chara.localPosition = new Vector3(0, 1000, 0);
        player.plrLvLbl = Label(chara, "heroLevel"); player.plrHpLbl = Label(chara, "heroHp"); player.plrAtkLbl = Label(chara, "heroAtk");
        player.plrDefLbl = Label(chara, "heroDef"); player.plrLckLbl = Label(chara, "heroLck"); player.plrGoldLbl = Label(chara, "heroCost");
        player.uiCharaTkspr = Child(chara, "heroLook", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
        skill.lvlLbl = Label(chara, "skillLevel"); skill.atkLbl = Label(chara, "skillPower"); skill.goldLbl = Label(chara, "skillCost");
        ring.ringCurLvlLbl = Label(chara, "ringLevel"); ring.ringMaxLvlLbl = Label(chara, "ringMax");
        ring.ringStatLbl = Label(chara, "ringStat"); ring.ringCostLbl = Label(chara, "ringCost");
        ring.displaySpr = Sprite(chara, "ringWorn"); ring.ringSprs = Slots(Child(chara, "ringSlots").transform);
        // Selector and equipped marker start inactive through Hidden, as do the new markers below.
        ring.ringSelector = Hidden(chara, "ringSelector"); ring.ringEquip = Hidden(chara, "ringEquipped");
        ring.newGo = Hidden(chara, "ringNew").gameObject;
        neck.neckCurLvlLbl = Label(chara, "neckLevel"); neck.neckMaxLvlLbl = Label(chara, "neckMax");
        neck.neckStatLbl = Label(chara, "neckStat"); neck.neckCostLbl = Label(chara, "neckCost");
        neck.displaySpr = Sprite(chara, "neckWorn"); neck.neckSprs = Slots(Child(chara, "neckSlots").transform);
        neck.neckSelector = Hidden(chara, "neckSelector"); neck.neckEquip = Hidden(chara, "neckEquipped");
        neck.newGo = Hidden(chara, "neckNew").gameObject;

        // The helper window, opened in the Helper box, with its buttons 0..3.
        Transform helper = gc.helperPanel = Child(ui, "helperPanel").transform;
        // Parked like the chara panel, at world y 2000, until csGameController.HelperBox(0) brings
        // it into view.
        helper.localPosition = new Vector3(0, 1000, 0);
        npcManager.lvlLbl = Label(helper, "helperLevel"); npcManager.hpLbl = Label(helper, "helperRate");
        npcManager.atkLbl = Label(helper, "helperAtk"); npcManager.gdLbl = Label(helper, "helperCost");
        npcManager.btnLbl = Label(helper, "helperButton"); npcManager.explainLbl = Label(helper, "helperInfo");
        // Buttons named 0 to 3 with no components; Host.Click can find one by name and hand it to
        // a method taking a GameObject.
        for (int i = 0; i < 4; i++) Child(helper, i.ToString());
    });

    /// <summary>
    /// With a parent the child is placed on the parent (local position zero); without one its
    /// position is left as created. Components are added in the order given.
    /// </summary>
    static GameObject Child(Transform parent, string name, params System.Type[] components)
    {
        var go = new GameObject(name);
        if (parent is not null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; }
        foreach (var t in components) go.AddComponent(t);
        return go;
    }
    static GameObject Prefab(string name, params System.Type[] components)
    {
        // Engine.Prefab supplies the named template; the listed components are added on top of it.
        var go = Engine.Prefab(name);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }
    // An enemy's parts: a collider tagged Enemy, a body sprite and an HP bar.
    static GameObject Unit(GameObject go)
    {
        // The root child carries the tk2dSprite that csUnit.Awake takes as chSpr and csSpawn later
        // sets per monster.
        go.tag = "Enemy";
        go.AddComponent<csStat>();
        go.AddComponent<Collider2D>();
        Child(go.transform, "root", typeof(tk2dSprite));
        Child(go.transform, "hpBar", typeof(tk2dClippedSprite));
        if (go.name == "enemy") go.AddComponent<csEnemy>();
        return go;
    }
    static csObjectPool.Pool Pool(GameObject template, int amount) => new csObjectPool.Pool { pooledObject = template, pooledAmount = amount };
    static UILabel Label(Transform parent, string name) => Child(parent, name, typeof(UILabel)).GetComponent<UILabel>();
    static UISprite Sprite(Transform parent, string name) => Child(parent, name, typeof(UISprite)).GetComponent<UISprite>();
    static Transform Hidden(Transform parent, string name)
    {
        // An empty child that starts inactive, returned as its Transform.
        var go = Child(parent, name);
        go.SetActive(false);
        return go.transform;
    }
    // Slot buttons named 1..5.
    static UISprite[] Slots(Transform parent)
    {
        var slots = new UISprite[5];
        // Array index i holds the slot named i + 1.
        for (int i = 0; i < 5; i++) slots[i] = Sprite(parent, (i + 1).ToString());
        return slots;
    }
    static void Set(object target, string field, object value)
    {
        // Looks the field up on the runtime type, public or not; an enum field gets the value
        // through Enum.ToObject, so callers can pass an int.
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        f.SetValue(target, f.FieldType.IsEnum ? System.Enum.ToObject(f.FieldType, value) : value);
    }
}
