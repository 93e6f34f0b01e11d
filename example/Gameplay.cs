// The host's battle: the prefabs of towers, heroes, enemies, bullets, effects and levels, the
// managers that hold their configuration, and the Gameplay scene. Values are the inspector's.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the battle's prefabs through EngineHost and the Build helpers. The constructor makes the
/// shared build spot and the pooled bullets and effects, and registers every level and path sprite
/// as a resource. TowerConfig, HeroManager and EvilConfig each return a new manager prefab with
/// fresh prefabs inside it. Scene builds the scene objects and wires them to what the constructor
/// stored in m_listPool and m_objBuildPos.
/// </summary>
internal class Gameplay
{
    /// <summary>
    /// The order is shared by index with the name, price, delay and damage arrays in TowerConfig
    /// and with the build buttons in BuildPopUp, so a type added here needs an entry in each of
    /// those arrays.
    /// </summary>
    public static readonly TheTowerConfig.TOWER_TYPE[] ARR_TOWER =
    {
        TheTowerConfig.TOWER_TYPE.Magic, TheTowerConfig.TOWER_TYPE.Bow, TheTowerConfig.TOWER_TYPE.Coin,
        TheTowerConfig.TOWER_TYPE.Store, TheTowerConfig.TOWER_TYPE.Fire, TheTowerConfig.TOWER_TYPE.Soldier
    };

    // The four roads, left to right, each turning down at x = -2.
    private static readonly float[] ARR_ROAD_Y = { 1f, 1.5f, 0.5f, 1.2f };
    /// <summary>
    /// Local positions of the six build spots that Level places in every level as BuildPos_1 to
    /// BuildPos_6.
    /// </summary>
    private static readonly Vector2[] ARR_BUILD_POS = { new Vector2(-5, 2.8f), new Vector2(-5, -0.8f), new Vector2(0, 0.6f), new Vector2(3, 0.6f), new Vector2(3, -3f), new Vector2(6, 0.6f) };

    /// <summary>
    /// These are field initializers, so they run before the constructor body, and the sprites are
    /// already loaded when the constructor calls BuildPos. Every build spot and Main_GamePlay get
    /// these same two sprites.
    /// </summary>
    private readonly Sprite m_sprPosOn = Spr("BuildPos_On"), m_sprPosOff = Spr("BuildPos_Off");
    /// <summary>
    /// Made once in the constructor with no parent, so it is a standalone prefab; Scene hands it to
    /// Main_GamePlay as the build spot prefab.
    /// </summary>
    private GameObject m_objBuildPos;
    /// <summary>
    /// Holds one entry per POLLING value, filled in the constructor and copied into
    /// ObjectPollingClass by Scene.
    /// </summary>
    private readonly List<POOL> m_listPool = new List<POOL>();

    /// <summary>
    /// e is the pooled kind, obj its prefab, and n how many the pool is given for it.
    /// </summary>
    private struct POOL { public ObjectPollingClass.POLLING e; public GameObject obj; public int n; }

    public Gameplay()
    {
        // A null parent makes BuildPos call EngineHost.Prefab, so this spot sits at the origin and
        // has no parent.
        m_objBuildPos = BuildPos(null, Vector2.zero, "BuildPos");
        // The enum name alone decides which builder makes each pooled prefab.
        foreach (ObjectPollingClass.POLLING e in Enum.GetValues(typeof(ObjectPollingClass.POLLING)))
        {
            string s = e.ToString();
            GameObject go;
            // The hero test must come first. "Bullet_Hero_Magic" goes to HeroBullet and
            // "Bullet_Bow" goes to Bullet. Any other name starting "Bullet_Hero" is excluded from
            // the second branch and becomes an Effect with a 0.5 s life.
            if (s.StartsWith("Bullet_Hero_Magic") || s.StartsWith("Bullet_Hero_Arrow")) go = HeroBullet(e);
            else if (s.StartsWith("Bullet_") && !s.StartsWith("Bullet_Hero")) go = Bullet(e);
            else go = Effect(s, null, 0.5f);
            // Names starting with "Bullet", hero bullets included, get 15 copies and everything
            // else gets 10.
            m_listPool.Add(new POOL { e = e, obj = go, n = s.StartsWith("Bullet") ? 15 : 10 });
        }
        // This registers 2 worlds × 6 levels × 3 mini levels = 36 resources. For example, w = 1, l
        // = 2, m = 3 registers "Levels/WORLD_SNOW/LEVEL_2_3". Level depends only on l and m, so
        // both worlds get identical but separate level prefabs.
        for (int w = 0; w < 2; w++)
            for (int l = 0; l < 6; l++)
                for (int m = 1; m <= 3; m++)
                    EngineHost.RegisterResource("Levels/" + (w == 0 ? "WORLD_GRASS" : "WORLD_SNOW") + "/LEVEL_" + l + "_" + m, Level(l, m));
        // Registers "Paths/1" to "Paths/6", each with the sprite "Path_1" to "Path_6".
        for (int n = 1; n <= 6; n++) EngineHost.RegisterResource("Paths/" + n, Spr("Path_" + n));
    }

    // ---- managers with the configuration ----

    public GameObject TowerConfig()
    {
        GameObject go = EngineHost.Prefab("TheTowerConfig", typeof(TheTowerConfig));
        TheTowerConfig config = go.GetComponent<TheTowerConfig>();
        // These are parallel arrays read by index i in step with ARR_TOWER, so each must have at
        // least ARR_TOWER.Length entries.
        string[] arrName = { "MAGIC TOWER", "BOW TOWER", "COIN TOWER", "STONE TOWER", "FIRE TOWER", "SOLDIER TOWER" };
        int[] arrPrice = { 100, 70, 80, 90, 110, 80 };
        float[] arrDelay = { 1.5f, 1.0f, 6f, 2.0f, 1.8f, 1.0f };
        int[] arrDame = { 10, 6, 5, 15, 12, 4 };
        for (int i = 0; i < ARR_TOWER.Length; i++)
        {
            // The upgrade price is half the price plus 10 and the sell price is half, both by
            // integer division. The bow at 70 gives 45 and 35; the magic tower at 100 gives 60 and
            // 50.
            TheTowerConfig.TOWER_CONFIG c = new TheTowerConfig.TOWER_CONFIG
            {
                TowerName = arrName[i], TowerType = ARR_TOWER[i], TowerLevel = TheTowerConfig.TOWER_LEVEL.Level_1, bUnlocked = true,
                iPriceCoin = arrPrice[i], iPriceUpgrade = arrPrice[i] / 2 + 10, iPriceSell = arrPrice[i] / 2,
                List_TimeDelayShot = new float[7], List_Dame = new int[7],
                stContent = "The " + arrName[i].ToLower() + " guards the road."
            };
            // Fills seven steps per tower, the same count as the seven level sprites set below.
            for (int k = 0; k < 7; k++)
            {
                // The delay drops 5 % of the base per step and is rounded to two decimals. For the
                // magic tower at 1.5, step 6 gives 1.5 × 0.7 = 1.05; for the coin tower at 6, step
                // 1 gives 5.7.
                c.List_TimeDelayShot[k] = (float)Math.Round(arrDelay[i] * (1f - 0.05f * k), 2);
                // Damage grows by base / 3 + 1 per step (integer division). Magic 10 rises by 4:
                // 10, 14, … 34. Bow 6 rises by 3: 6, 9, … 24.
                c.List_Dame[k] = arrDame[i] + k * (arrDame[i] / 3 + 1);
            }
            // A new tower prefab is built on every call, so two TowerConfig calls do not share
            // tower prefabs.
            c.TowerPrefab = Tower(ARR_TOWER[i], arrName[i], c.stContent);
            config.LIST_TOWER_IN_GAME.Add(c);
        }
        config.m_arrSpriteLevelTower = new Sprite[7];
        for (int k = 0; k < 7; k++) config.m_arrSpriteLevelTower[k] = Spr("TowerLevel_" + (k + 1));
        return go;
    }

    public GameObject HeroManager()
    {
        GameObject go = EngineHost.Prefab("TheHeroManager", typeof(TheHeroManager));
        TheHeroManager hm = go.GetComponent<TheHeroManager>();
        hm.LIST_HERO_IN_GAME = new List<TheHeroManager.INFOR_HERO>();
        // Four entries, one upgrade price of 20 per hero.
        hm.arrPriveUpgrade = new[] { 20, 20, 20, 20 };
        string[] arrName = { "Samurai", "Wizard", "Rock", "Archer" };
        // arrName is indexed by (int)e, so HERO's values must stay within 0..3 or this throws.
        // Sound names come from the enum name, e.g. Hero_Magic gives "Hero_Magic_Init". Only
        // Hero_GunMan and Hero_Magic start unlocked.
        foreach (TheHeroManager.HERO e in Enum.GetValues(typeof(TheHeroManager.HERO)))
            hm.LIST_HERO_IN_GAME.Add(new TheHeroManager.INFOR_HERO
            {
                Hero_Name = arrName[(int)e], Hero_Content = arrName[(int)e] + " fights on the road for a while.", eHero = e,
                auHeroInit = Clip(e + "_Init"), auHeroDie = Clip(e + "_Die"), auHeroAttack = Clip(e + "_Attack"),
                m_iUnitUpgrate_Distance = 0.05f, m_iUnitUpgrate_TimeReload = 0.05f, m_iUnitUpgrate_DamageBow = 2, m_iUnitUpgrate_Timelife = 2f,
                eHero_Distance = 1.5f, eHero_TimeReload = 1f, eHero_Damege_Bow = 10, eHero_TimeLife = 20f, eLevel = 1,
                HeroPrefab = Hero(e), bUnlocked = e == TheHeroManager.HERO.Hero_GunMan || e == TheHeroManager.HERO.Hero_Magic,
                SpriIcon = Spr(e + "_Icon"), SpriBody = Spr(e + "_Body"), fDollarPriceUnlock = 0.99f, iPriceUpgrade = 20
            });
        return go;
    }

    public GameObject EvilConfig()
    {
        GameObject go = EngineHost.Prefab("TheEvilConfigManager", typeof(TheEvilConfigManager));
        TheEvilConfigManager evil = go.GetComponent<TheEvilConfigManager>();
        evil.LIST_EVIL_IN_GAME = new List<TheEvilConfigManager.EVIL_INFOR>();
        // Four enemies. Index i sets both EVIL_TYPE (cast from 0..3) and the prefab Evil_1 to
        // Evil_4.
        for (int i = 0; i < 4; i++)
            evil.LIST_EVIL_IN_GAME.Add(new TheEvilConfigManager.EVIL_INFOR { _Name = "Evil " + (i + 1), eEvilType = (TheEvilConfigManager.EVIL_TYPE)i, ePrefab = Evil(i) });
        return go;
    }

    // ---- prefabs ----

    private static GameObject Effect(string pName, Transform pParent, float pLife)
    {
        // With a parent the effect is a child object. Without one it is a standalone prefab, which
        // is how the pooled effects are made. Either way it gets a SpriteRenderer and a TimeLife
        // of pLife seconds.
        GameObject go = pParent == null ? EngineHost.Prefab(pName) : Obj(pName, pParent);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<TimeLife>().m_fTimeLife = pLife;
        return Off(go);
    }

    private static GameObject Bullet(ObjectPollingClass.POLLING e)
    {
        GameObject go = EngineHost.Prefab(e.ToString(), typeof(BulletClass));
        BulletClass b = go.GetComponent<BulletClass>();
        // Bullet_Stone maps to Store, Bullet_Mine to Mine and Bullet_Bow to Bow. Every other tower
        // bullet falls through to Magic.
        b.m_eBulletType = e == ObjectPollingClass.POLLING.Bullet_Stone ? BulletClass.TYPE.Store
                        : e == ObjectPollingClass.POLLING.Bullet_Mine ? BulletClass.TYPE.Mine
                        : e == ObjectPollingClass.POLLING.Bullet_Bow ? BulletClass.TYPE.Bow : BulletClass.TYPE.Magic;
        // The sprite is on a Render child, and an empty Road child is added next to it.
        b.m_tranRender = Obj("Render", go.transform, typeof(SpriteRenderer)).transform;
        b.m_Road = Obj("Road", go.transform).transform;
        b.m_iSpeed = 2f;
        return Off(go);
    }

    private static GameObject HeroBullet(ObjectPollingClass.POLLING e)
    {
        GameObject go = EngineHost.Prefab(e.ToString(), typeof(SpriteRenderer), typeof(BulletOfHeroes));
        BulletOfHeroes b = go.GetComponent<BulletOfHeroes>();
        // Only Bullet_Hero_Magic maps to the magic hero; every other value passed here, in
        // practice the arrow bullet, maps to Hero_Arrow. Its speed of 6 is three times the tower
        // bullet's 2.
        b.m_eHero = e == ObjectPollingClass.POLLING.Bullet_Hero_Magic ? TheHeroManager.HERO.Hero_Magic : TheHeroManager.HERO.Hero_Arrow;
        b.m_fSpeed = 6f;
        return Off(go);
    }

    /// <summary>Render (its first child holds the Animator) and a health bar whose child shrinks.</summary>
    private static GameObject Evil(int pIndex)
    {
        GameObject go = EngineHost.Prefab("Evil_" + (pIndex + 1), typeof(BoxCollider2D), typeof(EnemyClass));
        go.tag = TheStringDefine.TAB_ENEMY;
        // A 0.6 × 0.6 box under the Enemy tag, which lets tower and hero sensors tell enemies
        // apart.
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        EnemyClass e = go.GetComponent<EnemyClass>();
        e.m_aniMove = Anim("Evil_Move");
        e.m_aniAttack = Anim("Evil_Attack");
        e.m_auEvilDead = Clip("Evil_Dead");
        e.m_tranRender = Obj("Render", go.transform).transform;
        // The body's Animator gets the same two clip objects that are stored in m_aniMove and
        // m_aniAttack.
        Obj("Body", e.m_tranRender, typeof(SpriteRenderer), typeof(Animator)).GetComponent<Animator>().clips = new[] { e.m_aniMove, e.m_aniAttack };
        e.m_tranBarBlood = Obj("BarBlood", go.transform, new Vector3(0, 0.5f, 0)).transform;
        Obj("Fill", e.m_tranBarBlood, typeof(SpriteRenderer));
        // Health rises 10 per enemy kind: Evil_1 has 20 and Evil_4 has 50.
        e.m_iMaxBlood = 20 + 10 * pIndex;
        e.m_fSpeed = 1.5f;
        e.m_iDamageToTower = 5;
        return Off(go);
    }

    private static GameObject Tower(TheTowerConfig.TOWER_TYPE eType, string pName, string pInfo)
    {
        GameObject go = EngineHost.Prefab("Tower_" + eType, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(TheTowerMainCode));
        go.tag = TheStringDefine.TAB_PLAYER;
        TheTowerMainCode t = go.GetComponent<TheTowerMainCode>();
        t.m_eTowerType = eType;
        t.m_TowerName = pName;
        t.m_TowerInfo = pInfo;
        t.LIST_ENEMY = new List<GameObject>();
        t.m_tranBulletPos = Obj("BulletPos", go.transform, new Vector3(0, 0.5f, 0)).transform;
        t.m_spriteLevel = Obj("Level", go.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        t.m_sprCircle = Obj("Circle", go.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        t.m_objEffectUpLevel = Effect("EffectUpLevel", go.transform, 1f);
        t.m_fxStrongerTower = Off(Obj("FxStronger", go.transform));
        // An empty array rather than null, so code reading m_arrSoldier on non-soldier towers has
        // nothing to check.
        t.m_arrSoldier = new TheSoldier[0];
        // Only the coin tower gets the Coin effect, with a TextMesh child for its amount.
        if (eType == TheTowerConfig.TOWER_TYPE.Coin)
        {
            t.m_objCoin = Effect("Coin", go.transform, 1f);
            Obj("Text", t.m_objCoin.transform, typeof(TextMesh));
        }
        // Only the Store type gets the beam, a 0.3 s effect.
        if (eType == TheTowerConfig.TOWER_TYPE.Store) t.M_objBeamOfShot = Effect("Beam", go.transform, 0.3f);
        if (eType == TheTowerConfig.TOWER_TYPE.Soldier)
        {
            t.m_iBloodSoldier = 30;
            t.m_arrSoldier = new TheSoldier[3];
            AnimationClip[] arrClip = { Anim("Soldier_Idle"), Anim("Soldier_Move"), Anim("Soldier_Attack") };
            for (int i = 0; i < 3; i++)
            {
                // Three soldiers stand side by side at x = -0.4, 0 and 0.4, 0.6 below the tower.
                TheSoldier s = Obj("Soldier_" + (i + 1), go.transform, new Vector3(-0.4f + 0.4f * i, -0.6f, 0), typeof(TheSoldier)).GetComponent<TheSoldier>();
                // All three soldiers share one clip array and the same clip objects.
                Obj("Body", Obj("Render", s.transform).transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<Animator>().clips = arrClip;
                s.m_tranBarBlood = Obj("BarBlood", s.transform, new Vector3(0, 0.4f, 0), typeof(SpriteRenderer)).transform;
                s.m_aniIdel = arrClip[0];
                s.m_aniMove = arrClip[1];
                s.m_aniAttack = arrClip[2];
                s.m_fSpeed = 2f;
                t.m_arrSoldier[i] = s;
            }
        }
        // A 2.5-radius trigger on its own child, so the sensor and the tower body can take
        // different layers.
        GameObject sensor = Obj("Sensor", go.transform, typeof(CircleCollider2D), typeof(SensorOfTower));
        sensor.GetComponent<CircleCollider2D>().isTrigger = true;
        sensor.GetComponent<CircleCollider2D>().radius = 2.5f;
        // Each call adds a new TheLayerTriggerManager, so each object is passed once: the body as
        // Tower and the sensor as Tower_Sensor.
        Layer(go, TheLayerTriggerManager.LAYER_TRIGGER.Tower);
        Layer(sensor, TheLayerTriggerManager.LAYER_TRIGGER.Tower_Sensor);
        return go;
    }

    /// <summary>Render (its first child holds the Animator and HeroShot), the sensor, the bullet start.</summary>
    private static GameObject Hero(TheHeroManager.HERO eHero)
    {
        // This array is indexed by (int)eHero: value 0 takes HeroGunShot through value 3
        // HeroArrowShot, so the HERO order must match it.
        string[] arrShot = { nameof(HeroShot.HeroGunShot), nameof(HeroShot.HeroMagicShot), nameof(HeroShot.HeroRockShot), nameof(HeroShot.HeroArrowShot) };
        GameObject go = EngineHost.Prefab(eHero.ToString(), typeof(TheHeroMainCode));
        go.tag = TheStringDefine.TAB_HERO;
        TheHeroMainCode h = go.GetComponent<TheHeroMainCode>();
        h.m_eHero = eHero;
        h.LIST_ENEMY = new List<GameObject>();
        h.m_aniIdel = Anim(eHero + "_Idle");
        h.m_aniMove = Anim(eHero + "_Move");
        // Only the attack clip is given the HeroShot method name for this hero.
        h.m_aniAttack = Anim(eHero + "_Attack", 1f, arrShot[(int)eHero]);
        Obj("Body", Obj("Render", go.transform).transform, typeof(SpriteRenderer), typeof(Animator), typeof(HeroShot))
            .GetComponent<Animator>().clips = new[] { h.m_aniIdel, h.m_aniMove, h.m_aniAttack };
        // The radius is left at the collider's default, unlike the tower's 2.5.
        GameObject sensor = Obj("Sensor", go.transform, typeof(CircleCollider2D), typeof(SensorOfHero));
        sensor.GetComponent<CircleCollider2D>().isTrigger = true;
        h.m_tranStartingBullet = Obj("BulletPos", go.transform, new Vector3(0, 0.4f, 0)).transform;
        Layer(go, TheLayerTriggerManager.LAYER_TRIGGER.Hero);
        Layer(sensor, TheLayerTriggerManager.LAYER_TRIGGER.Hero_Sensor);
        return go;
    }

    /// <summary>The depth (distance from the camera) that the object takes a second after it starts.</summary>
    private static void Layer(GameObject go, TheLayerTriggerManager.LAYER_TRIGGER eLayer)
    {
        go.AddComponent<TheLayerTriggerManager>().eLayerTrigger = eLayer;
    }

    private GameObject BuildPos(Transform pParent, Vector2 pPos, string pName)
    {
        // With no parent this is the standalone prefab made in the constructor; with a parent it
        // is a spot inside a level.
        GameObject go = pParent == null ? EngineHost.Prefab(pName) : Obj(pName, pParent);
        go.transform.localPosition = pPos;
        go.tag = TheStringDefine.TAB_BUILDING_POS;
        go.AddComponent<BoxCollider2D>();
        // The spot starts with the Off sprite. BuildingPlayerPos holds both sprites so it can
        // switch between them.
        go.AddComponent<SpriteRenderer>().sprite = m_sprPosOff;
        BuildingPlayerPos b = go.AddComponent<BuildingPlayerPos>();
        b.m_sprOn = m_sprPosOn;
        b.m_sprOff = m_sprPosOff;
        return go;
    }

    /// <summary>A level: its waves and lives, background and path colliders, four roads, build spots.</summary>
    private GameObject Level(int pLevel, int pMini)
    {
        GameObject go = EngineHost.Prefab("LEVEL_" + pLevel + "_" + pMini, typeof(TheLevel));
        TheLevel lv = go.GetComponent<TheLevel>();
        // Enemy 1 is always on. Enemy 2 is on when level + mini > 2, enemy 3 when the level is
        // above 1, and enemy 4 when it is above 3. LEVEL_0_1 has only the first; LEVEL_1_2 gains
        // the second; LEVEL_4_1 has all four.
        lv.ARR_EVIL_IN_LEVEL = new[] { true, pLevel + pMini > 2, pLevel > 1, pLevel > 3 };
        lv.LIST_WAVE = new List<TheLevel.WAVE_CONFIG>();
        // There are 2 + mini waves (3, 4 or 5), each with an empty mini wave array.
        for (int i = 0; i < 2 + pMini; i++) lv.LIST_WAVE.Add(new TheLevel.WAVE_CONFIG { Name = "Wave " + (i + 1), LIST_MINI_WAVE = new TheLevel.MINI_WAVE[0] });
        lv.LIST_POOL_EVIL = new List<TheLevel.POOL_EVIL>();
        lv.LIST_MOVING_PATH_1 = new List<Vector2>();
        lv.LIST_MOVING_PATH_2 = new List<Vector2>();
        lv.LIST_MOVING_PATH_3 = new List<Vector2>();
        lv.LIST_MOVING_PATH_4 = new List<Vector2>();
        lv.m_iPlayerLives = GameConfig.MAX_BLOOD_OF_PLAYER;
        // Gem rewards grow with the mini level. Mini 1 gives 15, 8 and 3 gems for three, two and
        // one stars; mini 3 gives 25, 14 and 5.
        lv.m_iGiftGem3Stars = 10 + 5 * pMini;
        lv.m_iGiftGem2Stars = 5 + 3 * pMini;
        lv.m_iGiftGem1Stars = 2 + pMini;

        GameObject bg = Obj("Background", go.transform, new Vector3(0, 0, 7), typeof(BoxCollider2D), typeof(SpriteRenderer));
        bg.tag = TheStringDefine.TAB_BACKGROUND;
        // The 18 × 10 box is at z = 7; the path colliders below sit at z = 6.
        bg.GetComponent<BoxCollider2D>().size = new Vector2(18, 10);
        Layer(bg, TheLayerTriggerManager.LAYER_TRIGGER.Background);
        // Each path collider: centre x, y and size x, y.
        float[][] arrPath = { new[] { -5.25f, 1f, 6.5f, 2f }, new[] { -2f, 0f, 2f, 3.5f }, new[] { 3.25f, -1f, 10.5f, 2f } };
        // Together the three boxes cover x = -8.5 to 8.5. The first spans -8.5 to -2 at y = 1, the
        // second spans x = -3 to -1 and y = -1.75 to 1.75, and the third spans -2 to 8.5 at y =
        // -1.
        foreach (float[] p in arrPath)
        {
            GameObject path = Obj("Path", go.transform, new Vector3(p[0], p[1], 6), typeof(BoxCollider2D));
            path.tag = TheStringDefine.TAB_PATH;
            path.GetComponent<BoxCollider2D>().size = new Vector2(p[2], p[3]);
            Layer(path, TheLayerTriggerManager.LAYER_TRIGGER.Path);
        }
        // Road r is given MOVING_PATH value r, so that enum needs four values from 0.
        for (int r = 0; r < 4; r++)
        {
            GameObject road = Obj("Road_" + (r + 1), go.transform, typeof(MovingPathClass));
            road.GetComponent<MovingPathClass>().M_eMovingPath = (TheLevelManager.MOVING_PATH)r;
            // The turn x spreads the roads 0.3 apart around -2: -2.45, -2.15, -1.85 and -1.55.
            // Road 1 therefore runs (-8.5, 1), (-2.45, 1), (-2.45, -1), (8.5, -1), always dropping
            // 2 at the turn.
            float x = -2f + 0.3f * (r - 1.5f), y = ARR_ROAD_Y[r];
            Vector2[] arrPoint = { new Vector2(-8.5f, y), new Vector2(x, y), new Vector2(x, y - 2f), new Vector2(8.5f, y - 2f) };
            for (int i = 0; i < arrPoint.Length; i++) Obj("Point_" + (i + 1), road.transform, arrPoint[i]);
        }
        for (int i = 0; i < ARR_BUILD_POS.Length; i++) BuildPos(go.transform, ARR_BUILD_POS[i], "BuildPos_" + (i + 1));
        return go;
    }

    // ---- the scene ----

    public void Scene()
    {
        Build.Camera();
        // The empty root object that Main_GamePlay receives as SPACE_CONTAINER.
        GameObject space = Obj("SPACE_CONTAINER", null);
        GameObject pool = Obj("ObjectPollingClass", null, typeof(ObjectPollingClass));
        ObjectPollingClass op = pool.GetComponent<ObjectPollingClass>();
        op.LIST_OBJ_POLLING = new List<ObjectPollingClass.OBJECT_POLING_INFO>();
        // The pool gets the prefabs and counts the constructor stored, in POLLING order.
        foreach (POOL p in m_listPool)
            op.LIST_OBJ_POLLING.Add(new ObjectPollingClass.OBJECT_POLING_INFO { ePolling = p.e, obj = p.obj, iNumberOfPolling = p.n });
        // These two effects are made fresh for each Scene call and are held outside the pooled
        // list.
        op.m_objZombieExploision = Effect("ZombieExploision", null, 0.5f);
        op.m_objBowDetail = Effect("BowDetail", null, 1f);

        GameObject ui = Canvas("Main_GamePlay", typeof(Main_GamePlay));
        Main_GamePlay gp = ui.GetComponent<Main_GamePlay>();
        gp.SPACE_CONTAINER = space.transform;
        gp.m_objArrowPoint = Obj("ArrowPoint", null, typeof(SpriteRenderer));
        // The alarm effect is a child of its own "Alarm" root, so Effect takes the parent branch.
        gp.m_objAlarmWrongPosForHero = Effect("AlarmWrongPosForHero", Obj("Alarm", null).transform, 1f);
        // The build spot prefab made once in the constructor is reused here, not rebuilt.
        gp.m_objPrefabPosToBildTower = m_objBuildPos;
        gp.m_objPreBuildingTower = EngineHost.Prefab("Pre_BuildingTower", typeof(SpriteRenderer), typeof(Pre_BuildingTower));
        // The waiting bar is a child of the pre-building tower it belongs to.
        gp.m_objPreBuildingTower.GetComponent<Pre_BuildingTower>().m_pbjBarWaitter = Obj("Bar", gp.m_objPreBuildingTower.transform, typeof(SpriteRenderer));
        gp.m_sprBuildindPosOn = m_sprPosOn;
        gp.m_sprBuildindPosOff = m_sprPosOff;
        // The wave board is a 2 s effect on the canvas with a Text child.
        gp.m_iWaveBoard = Effect("WaveBoard", ui.transform, 2f);
        Txt("Text", gp.m_iWaveBoard.transform);
        gp.m_txtSelectTarget = Txt("m_txtSelectTarget", ui.transform, "SELECT TARGET");
        // Like the panels below, this one goes through Off and so starts closed.
        Off(gp.m_txtSelectTarget.gameObject);
        gp.m_objTextPause = Txt("m_objTextPause", ui.transform, "PRESS PLAY").gameObject;
        gp.m_imaFreezeSkill = Off(Img("m_imaFreezeSkill", ui.transform).gameObject);
        gp.m_objTowerInfo = Off(Obj("m_objTowerInfo", ui.transform));
        Img("Icon", gp.m_objTowerInfo.transform);
        Img("IconReload", gp.m_objTowerInfo.transform);
        Txt("Damage", gp.m_objTowerInfo.transform);
        Txt("Reload", gp.m_objTowerInfo.transform);
        Fill(gp, "", nameof(Main_GamePlay.m_objPosWasChooseToBildTower));

        TheSupportManager sm = Obj("TheSupportManager", ui.transform, typeof(TheSupportManager)).GetComponent<TheSupportManager>();
        // Each skill button gets the same five children from SkillButton.
        sm.m_buFreeze = SkillButton("Skill_Freeze", sm.transform);
        sm.m_buBoom = SkillButton("Skill_Boom", sm.transform);
        sm.m_buUprade = SkillButton("Skill_Upgrade", sm.transform);
        sm.m_buThunder = SkillButton("Skill_Thunder", sm.transform);
        // The boom effect creates a "Skills" root, and the other two effects reuse its parent, so
        // all three share it.
        sm.m_objEffBoom = Effect("EffBoom", Obj("Skills", null).transform, 1f);
        sm.m_objEffUpGrade = Effect("EffUpGrade", sm.m_objEffBoom.transform.parent, 1f);
        sm.m_objEffThunder = Effect("EffThunder", sm.m_objEffBoom.transform.parent, 1f);

        ShellHeroes sh = Obj("ShellHeroes", ui.transform, typeof(ShellHeroes)).GetComponent<ShellHeroes>();
        sh.m_buCallShell = Btn("m_buCallShell", sh.transform);
        sh.GROUP_SHELL = Obj("GROUP_SHELL", sh.transform);
        sh.arrButtonCallHero = new Button[4];
        // arrButtonCallHero has four slots indexed by (int)e, so HERO must stay within 0..3.
        foreach (TheHeroManager.HERO e in Enum.GetValues(typeof(TheHeroManager.HERO)))
        {
            Button b = Btn("Call_" + e, sh.GROUP_SHELL.transform);
            Img("Icon", b.transform);
            Img("Cover", b.transform);
            sh.arrButtonCallHero[(int)e] = b;
        }

        TheGameStatusManager gs = Obj("TheGameStatusManager", ui.transform, typeof(TheGameStatusManager)).GetComponent<TheGameStatusManager>();
        // Pause and game over are closed and filled with the suffixes "_Pause" and "_GameOver".
        gs.m_objScreenPause = Fill(Off(Obj("Screen_Pause", gs.transform, typeof(Screen_Pause))).GetComponent<Screen_Pause>(), "_Pause").gameObject;
        gs.m_objScreenGameOver = Fill(Off(Obj("Screen_GameOver", gs.transform, typeof(Screen_GameOver))).GetComponent<Screen_GameOver>(), "_GameOver").gameObject;
        Screen_Victory victory = Off(Obj("Screen_Victory", gs.transform, typeof(Screen_Victory))).GetComponent<Screen_Victory>();
        victory.m_arrStar = new GameObject[4];
        // Slots 0 to 2 hold Star_1 to Star_3 and slot 3 holds GiftGem, whose child carries the gem
        // text.
        for (int i = 0; i < 4; i++) victory.m_arrStar[i] = Off(Obj(i < 3 ? "Star_" + (i + 1) : "GiftGem", victory.transform));
        victory.m_txtGemGift = Txt("m_txtGemGift", victory.m_arrStar[3].transform);
        // Each button is wired by method name to the victory screen's handler.
        Btn("Victory_Close", victory.transform, victory, nameof(Screen_Victory.Button_Close));
        Btn("Victory_Menu", victory.transform, victory, nameof(Screen_Victory.Button_Menu));
        Btn("Victory_Next", victory.transform, victory, nameof(Screen_Victory.Button_Next));
        gs.m_objScreenVictory = victory.gameObject;

        ThePopUpInGameplayManager pg = Obj("ThePopUpInGameplayManager", ui.transform, typeof(ThePopUpInGameplayManager)).GetComponent<ThePopUpInGameplayManager>();
        // The left and right popups are built identically; only their names differ.
        pg.PopUp_BuildingPlayer_Left = BuildPopUp("PopUp_BuildingPlayer_Left", pg.transform);
        pg.PopUp_BuildingPlayer_Right = BuildPopUp("PopUp_BuildingPlayer_Right", pg.transform);
        pg.PopUp_Properties_Left = Properties("PopUp_Properties_Left", pg.transform);
        pg.PopUp_Properties_Right = Properties("PopUp_Properties_Right", pg.transform);
    }

    /// <summary>A skill button: 0 icon, 1 frame, 2 cooldown cover, 3 badge, 4 count.</summary>
    private static Button SkillButton(string pName, Transform pParent)
    {
        // The order of these calls sets the child indices given in the summary.
        Button b = Obj(pName, pParent, typeof(Image), typeof(Button)).GetComponent<Button>();
        Img("Icon", b.transform);
        Img("Frame", b.transform);
        Img("Cover", b.transform);
        Img("Badge", b.transform);
        Txt("Count", b.transform);
        return b;
    }

    private static GameObject BuildPopUp(string pName, Transform pParent)
    {
        GameObject go = Off(Obj(pName, pParent, typeof(Image)));
        // One button per tower type in ARR_TOWER order, each told its type and given a Price text.
        foreach (TheTowerConfig.TOWER_TYPE e in ARR_TOWER)
        {
            GameObject b = Obj("Build_" + e, go.transform, typeof(Image), typeof(Button), typeof(ButtonBuildingPlayer));
            b.GetComponent<ButtonBuildingPlayer>().m_eTowerType = e;
            Txt("Price", b.transform);
        }
        return go;
    }

    /// <summary>The tower panel: the upgrade price Text sits in its button, which sits in the panel.</summary>
    private static GameObject Properties(string pName, Transform pParent)
    {
        GameObject go = Off(Obj(pName, pParent, typeof(Image), typeof(PropertiesPlayer)));
        PropertiesPlayer p = go.GetComponent<PropertiesPlayer>();
        p.m_txtTowerName = Txt("m_txtTowerName", go.transform);
        p.m_txtTowerContent = Txt("m_txtTowerContent", go.transform);
        // GetChild(0) needs Btn to make the button's Text its first child; otherwise m_txtSell and
        // m_txtUpgrade get no Text.
        p.m_txtSell = Btn("Tower_Sell", go.transform, p, nameof(PropertiesPlayer.Button_Sell)).transform.GetChild(0).GetComponent<Text>();
        p.m_txtUpgrade = Btn("Tower_Upgrade", go.transform, p, nameof(PropertiesPlayer.Button_Upgrade)).transform.GetChild(0).GetComponent<Text>();
        return go;
    }
}
