/*
 * Builds the game's scenes and prefabs in code through the engine's Build, Load and MakeAsset
 * hooks. Register stores Menu and Play as scene builders that run only when their scene loads, and
 * it runs Resources at once, so the prefabs exist before any scene. Make and Add create objects
 * and parent them. Collider adds a box collider, and Placeholders fills the sprite and sound
 * fields that were left empty. Every prefab goes through Engine.MakeAsset, which takes it out of
 * the scene, so only copies made by Instantiate, Resources.Load or a pool ever run. Lane heights
 * fix where grounds, markers, buttons and the hero's lane points stand.
 */
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up the "menu" and "play" scenes and the Resources prefabs in code, as the scene files and
/// the Inspector would. Art and sounds are blank placeholders named after their field.
/// </summary>
public static class Scenes
{
    // Lane heights: top, middle and bottom. The on-screen buttons sit on layer 5.
    const float top = 2.26f, middle = 0.6f, bottom = -1.2f;
    /// <summary>
    /// The hero's layerMask is set to 1 &lt;&lt; 5 = 32, so its raycasts pick out the on-screen
    /// buttons placed on this layer.
    /// </summary>
    const int buttonLayer = 5;

    public static void Register()
    {
        Engine.scenes["menu"] = Menu;
        Engine.scenes["play"] = Play;
        // Build holds back every message while Resources runs, then wakes only the scene objects
        // left over; the prefabs have already been unlisted by MakeAsset.
        Engine.Build(Resources);
    }

    // parent is a GameObject or a component on one.
    static GameObject Make(string name, Object parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            // A Component stands for its own object; any other Object passed as parent fails this
            // cast.
            g.transform.parent = parent is GameObject p ? p.transform : ((Component)parent).transform;
            // The child sits on its parent's position until a caller moves it.
            g.transform.localPosition = Vector2.zero;
        }
        // The object is switched on or off only once it has its parent; inside a Build, no message
        // is sent yet.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Object parent = null, bool active = true) where T : Component
    {
        // Every component gets its own new object, named as given.
        return Make(name, parent, active).AddComponent<T>();
    }

    static T Collider<T>(T component, bool trigger = true) where T : Component
    {
        // A trigger by default; the grounds pass false to make solid floors.
        component.gameObject.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return component;
    }

    /// <summary>
    /// Fills each empty Sprite and AudioClip field with a blank placeholder named after the field,
    /// and each empty sprite list with count of them.
    /// </summary>
    static void Placeholders(Component component, int count = 2)
    {
        // Only public fields are seen, and only ones still null are filled, so a caller sets its
        // own values before calling this.
        foreach (FieldInfo f in component.GetType().GetFields())
        {
            if ((f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)) && f.GetValue(component) == null)
            {
                var blank = (Object)System.Activator.CreateInstance(f.FieldType);
                blank.name = f.Name;
                f.SetValue(component, blank);
            }
            else if (f.FieldType == typeof(List<Sprite>) && f.GetValue(component) == null)
            {
                var list = new List<Sprite>();
                for (int i = 0; i < count; i++)
                {
                    // The sprites are named after the field plus an index: with count 2, a field f
                    // gets "f0" and "f1".
                    list.Add(new Sprite { name = f.Name + i });
                }
                f.SetValue(component, list);
            }
        }
    }

    static List<GameObject> Pages(GameObject parent)
    {
        var pages = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            // Of the three pages, only the first starts active.
            pages.Add(Make("tut" + i, parent, i == 1));
        }
        return pages;
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas");
        // The controller sits on its own root object, outside the Canvas.
        var mc = Add<MenuController>("MenuController");
        mc.goldText = Add<Text>("goldText", canvas);
        mc.StartPanel = Make("StartPanel", canvas);
        mc.SettingPanel = Make("SettingPanel", canvas, false);
        mc.soundImg = Add<Image>("soundImg", mc.SettingPanel);
        mc.musicImg = Add<Image>("musicImg", mc.SettingPanel);
        mc.ShopPanel = Make("ShopPanel", canvas, false);
        mc.PlayerPanel = Make("PlayerPanel", mc.ShopPanel);
        // The shop opens on the player page: PlayerPanel is active and GunPanel is off, both under
        // the inactive ShopPanel.
        mc.GunPanel = Make("GunPanel", mc.ShopPanel, false);
        mc.LoadingPanel = Make("LoadingPanel", canvas, false);
        mc.loadingFill = Add<Image>("loadingFill", mc.LoadingPanel);
        // The loading bar starts empty.
        mc.loadingFill.fillAmount = 0;
        mc.huongdan = Make("huongdan", canvas, false);
        mc.tut = Pages(mc.huongdan);
        mc.au = Add<AudioSource>("music");
        // Runs after the fields above are assigned, so only the sprites and sounds still empty get
        // placeholders.
        Placeholders(mc);

        // The shop scripts go onto the existing panel objects, and their parts become children of
        // those panels.
        var ps = mc.PlayerPanel.AddComponent<PlayerShop>();
        ps.lockImg = Make("lockImg", ps);
        ps.playerImg = Add<Image>("playerImg", ps);
        ps.btnSelect = Add<Image>("btnSelect", ps);
        ps.desText = Add<Text>("desText", ps);
        ps.priceText = Add<Text>("priceText", ps);
        ps.playerName = Add<Text>("playerName", ps);
        ps.goldImg = Make("goldImg", ps);
        // The player shop's sprite lists get four entries each, against the default two.
        Placeholders(ps, 4);

        var gs = mc.GunPanel.AddComponent<GunShop>();
        gs.goldImg = Make("goldImg", gs);
        gs.wpImg = Add<Image>("wpImg", gs);
        gs.lockorupgradeImg = Add<Image>("lockorupgradeImg", gs);
        gs.wpdesText = Add<Text>("wpdesText", gs);
        gs.priceText = Add<Text>("priceText", gs);
        gs.levelNextWP = Add<Text>("levelNextWP", gs);
        gs.levelCurrentWP = Add<Text>("levelCurrentWP", gs);
        Placeholders(gs);
        // The list order follows numberMe 1 to 5. Each gun's upgrade count sets its levelMax: the
        // pistol has one upgrade price and so levelMax 1, while the others have four.
        gs.gunItems = new List<GunItem>
        {
            Gun(gs, "pistol", 1, 0, 500),
            Gun(gs, "shotgun", 2, 0, 200, 400, 600, 800),
            Gun(gs, "assaultgun", 3, 800, 300, 600, 900, 1200),
            Gun(gs, "poisongun", 4, 1500, 400, 800, 1200, 1600),
            Gun(gs, "icegun", 5, 2000, 500, 1000, 1500, 2000)
        };

        var sc = Add<SoundController>("SoundController");
        // SoundController plays through an AudioSource on its own object.
        sc.gameObject.AddComponent<AudioSource>();
        Placeholders(sc);
    }

    // levelMax is the number of upgrade prices.
    static GunItem Gun(GunShop shop, string name, int numberMe, int priceUnlock, params int[] priceUpgrade)
    {
        var item = Add<GunItem>(name, shop);
        item.Gunshop = shop;
        item.numberMe = numberMe;
        item.priceUnlock = priceUnlock;
        item.priceUpgrade = new List<int>(priceUpgrade);
        // With priceUpgrade {200, 400, 600, 800}, levelMax is 4.
        item.levelMax = priceUpgrade.Length;
        Placeholders(item);
        return item;
    }

    static void Play()
    {
        var camera = Add<Camera>("Main Camera");
        // The tag lets Camera.main find this camera, which Tap needs. The camera looks from z -10
        // at x 0, level with the middle lane.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, middle, -10);
        GameObject canvas = Make("Canvas");

        var gc = Add<GameController>("GameController");
        gc.huongdan = Make("huongdan", canvas);
        gc.tut = Pages(gc.huongdan);
        // Bosses start as inactive root objects with trigger colliders, each standing on the
        // middle lane at x 0.
        gc.boss1 = Boss("boss1", 100);
        gc.boss2 = Boss("boss2", 100);
        gc.boss3 = Boss("boss3", 100);
        gc.boss4 = Boss("boss4", 100);
        gc.boss5 = Boss("boss5", 120);
        gc.displayMission = Add<SpriteRenderer>("displayMission", canvas);
        gc.luckkyBoxNameEffect = Add<SpriteRenderer>("luckkyBoxNameEffect", canvas, false);
        gc.bossName = Add<SpriteRenderer>("bossName", canvas, false);
        gc.bouderhealthBoss = Add<Image>("bouderhealthBoss", canvas, false);
        gc.healthBossFill = Add<Image>("healthBossFill", gc.bouderhealthBoss);
        gc.bouderProgress = Make("bouderProgress", canvas);
        gc.progressFill1 = Add<Image>("progressFill1", gc.bouderProgress);
        gc.progressFill2 = Add<Image>("progressFill2", gc.bouderProgress);
        gc.progressFill3 = Add<Image>("progressFill3", gc.bouderProgress);
        gc.progressFill4 = Add<Image>("progressFill4", gc.bouderProgress);
        // The chained assignment empties all four progress bars.
        gc.progressFill1.fillAmount = gc.progressFill2.fillAmount = gc.progressFill3.fillAmount = gc.progressFill4.fillAmount = 0;
        gc.warning = Make("warning", null, false);
        gc.PausePannel = Make("PausePannel", canvas, false);
        gc.soundImg = Add<Image>("soundImg", gc.PausePannel);
        gc.musicImg = Add<Image>("musicImg", gc.PausePannel);
        gc.ResultPanel = Make("ResultPanel", canvas, false);
        gc.scoreTextResult = Add<Text>("scoreTextResult", gc.ResultPanel);
        gc.goldTextResult = Add<Text>("goldTextResult", gc.ResultPanel);
        gc.newscore = Make("newscore", gc.ResultPanel, false);
        gc.WinPanel = Make("WinPanel", canvas, false);
        gc.bgs = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            // Only bg1 starts active; bg2 to bg4 are root objects that start off.
            gc.bgs.Add(Make("bg" + i, null, i == 1));
        }
        gc.listBos = new List<BossController>();
        gc.p2 = Make("p2").transform;
        gc.p2.position = new Vector2(0, middle);
        gc.scoreText = Add<Text>("scoreText", canvas);
        gc.goldText = Add<Text>("goldText", canvas);
        gc.comboText = Add<Text>("comboText", canvas, false);
        gc.fillHealth = Add<Image>("fillHealth", canvas);
        gc.au = Add<AudioSource>("music");
        // The game controller's sprite lists get four entries each.
        Placeholders(gc, 4);

        var cgc = Add<ChangeGunController>("ChangeGunController");
        cgc.infinitebullet = Make("infinitebullet", canvas);
        cgc.infinitespecial = Make("infinitespecial", canvas);
        cgc.gunImage = Add<Image>("gunImage", canvas);
        cgc.splashImg = Add<Image>("splashImg", canvas);
        cgc.btnsplashImg = Add<Image>("btnsplashImg", canvas);
        cgc.numberBulletText = Add<Text>("numberBulletText", canvas);
        cgc.splashText = Add<Text>("splashText", canvas);
        cgc.fillFire = Add<Image>("fillFire", canvas);
        Placeholders(cgc);

        var pools = Add<ObjectPoolerManager>("ObjectPoolerManager");
        // Each public ObjectPooler field gets a child pool named after the field, with a prefab
        // named after the field minus "Pooler": enemy1Pooler gets "enemy1" and itemPooler gets
        // "item". A field added to ObjectPoolerManager gets its pool without any change here.
        foreach (FieldInfo f in typeof(ObjectPoolerManager).GetFields())
        {
            if (f.FieldType == typeof(ObjectPooler))
            {
                var pool = Add<ObjectPooler>(f.Name, pools);
                pool.prefab = Prefab(f.Name.Replace("Pooler", ""));
                f.SetValue(pools, pool);
            }
        }

        foreach (string ground in new[] { "GroundTop", "GroundMid", "GroundBot" })
        {
            // The grounds are solid colliders tagged "platform", 1000 wide and 0.2 high, standing
            // 0.5 below their lanes; GroundMid sits at y 0.6 - 0.5 = 0.1.
            var g = Collider(Make(ground).transform, false);
            g.tag = "platform";
            g.position = new Vector2(0, ground == "GroundTop" ? top - 0.5f : ground == "GroundMid" ? middle - 0.5f : bottom - 0.5f);
            g.GetComponent<BoxCollider2D>().size = new Vector2(1000, 0.2f);
        }

        // The cave starts as an inactive trigger, 20 units long, and leads to track1.
        var cave = Collider(Add<CaveController>("cave", null, false));
        cave.Distance = 20;
        SetPosMap track1 = Track("track1", true), track2 = Track("track2", false), track3 = Track("track3", false);
        cave.WayNextMap = track1;
        foreach (SetPosMap track in new[] { track1, track2, track3 })
        {
            track.Cave = cave;
            track.Ways = new List<SetPosMap> { track1, track2, track3 };
            // Each track's Ways ends up with the other two tracks: track1 gets track2 and track3.
            track.Ways.Remove(track);
        }
        // For example, this creates "SpawnEnemy1" under track1 at local (17, 0.1), with its type
        // field set to 1.
        Marker<SpawnEnemy>(track1, 17, middle, 1);
        Marker<SpawnEnemy>(track1, 19, bottom, 2);
        Marker<SpawnItem>(track1, 15, middle, 1);
        Bomb(track1, 10, middle);
        Marker<SpawnEnemy>(track2, 17, top, 3);
        Marker<SpawnEnemy>(track2, 19, middle, 5);
        Marker<SpawnItem>(track2, 15, top, 2);
        Bomb(track2, 8, bottom);
        Marker<SpawnEnemy>(track3, 17, middle, 6);
        Bomb(track3, 12, top);
        var saw = Collider(Add<SawController>("saw", track1));
        saw.position = new[] { Make("sawPoint1", track1).transform, Make("sawPoint2", track1).transform };
        // The saw moves between two points at local x 6, one on the top lane and one on the middle
        // lane.
        saw.position[0].localPosition = new Vector2(6, top);
        saw.position[1].localPosition = new Vector2(6, middle);
        // Unlike the markers, the spear trap stands at the bottom lane's own height rather than
        // 0.5 below it.
        Collider(Make("speartrap", track1).transform).localPosition = new Vector2(12, bottom);

        var background = Add<Scrolling>("background");
        background.speed = 0.002f;
        background.gameObject.AddComponent<MeshRenderer>();
        // Button y values are measured from the middle lane: Fire lands at (7, -2.4) and ChangeGun
        // at (7, 4.6).
        Button("Fire", 7, -3);
        Button("Splash", 4.5f, -3);
        Button("ChangeGun", 7, 4);
    }

    static BossController Boss(string name, float health)
    {
        var boss = Collider(Add<BossController>(name, null, false));
        // The boss starts at full health.
        boss.health = boss.totalhealth = health;
        boss.transform.position = new Vector2(0, middle);
        return boss;
    }

    static SetPosMap Track(string name, bool active)
    {
        var track = Collider(Add<SetPosMap>(name, null, active));
        track.Distance = 20;
        // The list starts empty and is filled by Bomb.
        track.bomPos = new List<Transform>();
        return track;
    }

    // Markers stand on the ground under a lane; what they spawn appears 0.5 above them.
    static void Marker<T>(SetPosMap track, float x, float lane, int type) where T : Component
    {
        // The object is named after the type plus its number, as in "SpawnItem2".
        T marker = Add<T>(typeof(T).Name + type, track);
        marker.transform.localPosition = new Vector2(x, lane - 0.5f);
        // T is only known as a Component here, so its public field "type" is set by reflection.
        typeof(T).GetField("type").SetValue(marker, type);
    }

    static void Bomb(SetPosMap track, float x, float lane)
    {
        Transform marker = Make("bomPos", track).transform;
        marker.localPosition = new Vector2(x, lane - 0.5f);
        track.bomPos.Add(marker);
    }

    // On the right half of the screen, in world units around the camera.
    static void Button(string name, float x, float y)
    {
        var button = Collider(Make(name).transform);
        button.gameObject.layer = buttonLayer;
        button.position = new Vector2(x, middle + y);
        // Each button is a 1.5 by 1.5 box on layer 5.
        button.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
    }

    // A pooled prefab: plain, but for the scripted ones; an enemy carries its splash attack.
    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        Collider(prefab.transform);
        // The names come from the pool fields. Every enemy gets a child "splashenemy" collider,
        // and only item and poisionbeast get scripts.
        if (name.StartsWith("enemy"))
        {
            Collider(Make("splashenemy", prefab).transform);
        }
        else if (name == "item")
        {
            var item = prefab.AddComponent<Item>();
            item.rid = prefab.AddComponent<Rigidbody2D>();
            item.obj = new[] { Make("health", prefab), Make("ammo", prefab), Make("luckybox", prefab) };
        }
        else if (name == "poisionbeast")
        {
            var beast = prefab.AddComponent<Poisionbeast>();
            beast.rid = prefab.AddComponent<Rigidbody2D>();
            beast.anim = Add<Animator>("anim", prefab);
        }
        // The prefab and all its children leave the scene's lists, so they get no messages and no
        // physics step; only their copies act.
        Engine.MakeAsset(prefab);
        return prefab;
    }

    static void Resources()
    {
        GameObject player = Make("player");
        var lanes = Add<Lanes>("p2", player);
        Transform p1 = Make("p1", lanes).transform, p3 = Make("p3", lanes).transform;
        // The lane points are offsets from the middle lane: p1 is at 2.26 - 0.6 = 1.66 and p3 at
        // -1.2 - 0.6 = -1.8. The Lanes script keeps them level with the hero in x.
        p1.localPosition = new Vector2(0, top - middle);
        p3.localPosition = new Vector2(0, bottom - middle);
        var pc = Collider(Add<PlayerController>("hero", player));
        lanes.hero = pc.transform;
        pc.tag = "Player";
        pc.speed = 3;
        pc.au = pc.gameObject.AddComponent<AudioSource>();
        pc.p1 = p1;
        // p2 is the Lanes object itself, which marks the middle lane.
        pc.p2 = lanes.transform;
        pc.p3 = p3;
        pc.sa = Add<SkeletonAnimation>("sa", pc);
        pc.sa.loop = true;
        // The hero starts on the looping "chay" animation, and fireSA starts switched off.
        pc.sa.AnimationName = "chay";
        pc.fireSA = Add<SkeletonAnimation>("fireSA", pc, false);
        pc.sa.gameObject.AddComponent<MeshRenderer>();
        pc.fireSA.gameObject.AddComponent<MeshRenderer>();
        pc.AllGunPos = Make("AllGunPos", pc);
        pc.gunPos = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            pc.gunPos.Add(Make("gunPos" + i, pc.AllGunPos).transform);
        }
        pc.splash = Collider(Make("splash", pc, false).transform).gameObject;
        pc.effectLuckyBox = Add<Animator>("effectLuckyBox", pc, false);
        // The mask selects only layer 5, the buttons' layer.
        pc.layerMask = 1 << buttonLayer;
        Engine.MakeAsset(player);
        for (int i = 1; i <= 4; i++)
        {
            // The same prefab answers all four player paths, so every player choice loads the same
            // hero.
            Engine.resources["Prefab/Player/player" + i] = player;
        }

        Shot("bulletEnemy5", 5);
        Shot("miniPoisionAlien", 2);
        var rocket = Collider(Add<RocketBattleRobo>("rocket"));
        rocket.sp = Make("sp", rocket, false);
        rocket.rid = rocket.gameObject.AddComponent<Rigidbody2D>();
        // The rocket's body is kinematic.
        rocket.rid.isKinematic = true;
        Asset(rocket);
        var gold = Add<goldPrefab>("goldPrefab");
        gold.box = gold.gameObject.AddComponent<BoxCollider2D>();
        gold.rid = gold.gameObject.AddComponent<Rigidbody2D>();
        Asset(gold);
    }

    static void Shot(string name, float speed)
    {
        var bullet = Collider(Add<BulletEnemy>(name));
        bullet.damage = 1;
        bullet.speed = speed;
        bullet.rid = bullet.gameObject.AddComponent<Rigidbody2D>();
        // With no gravity, the bullet keeps a straight path.
        bullet.rid.gravityScale = 0;
        Asset(bullet);
    }

    static void Asset(Component prefab)
    {
        Engine.MakeAsset(prefab.gameObject);
        // The key is the object's name, so Resources.Load(name) finds it.
        Engine.resources[prefab.name] = prefab.gameObject;
    }
}
