// The host's scenes, built in code by the names TheStringDefine uses, as the engine would load them
// from scene files: Slash, Loading, Menu, LevelSelection, Gameplay, HeroRoom and TowerInfo.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Every scene is built by a named builder. The builders capture this one Gameplay and this one
/// persistent list, so each build of the loading and gameplay scenes shares the same objects made
/// here.
/// </summary>
internal static class Scenes
{
    public static void Register()
    {
        Gameplay gameplay = new Gameplay();
        // The persistent objects are made once, here, and reach the loading scene only through
        // LIST_GAMEOBJECT_INSTANCE.
        List<GameObject> listPersistent = Persistent.Make(gameplay);

        EngineHost.RegisterScene(TheStringDefine.SCENE_SLASH, () =>
        {
            Build.Camera();
            // Fill gives every unset public UI, object, sprite or clip field a child, or a
            // placeholder named after the field, so the behaviour finds its references set when it
            // starts.
            Fill(Canvas("Main_Logo", typeof(Main_Logo)).GetComponent<Main_Logo>());
            Fill(Obj("ThePlaformManager", null, typeof(ThePlaformManager)).GetComponent<ThePlaformManager>());
        });

        EngineHost.RegisterScene(TheStringDefine.SCENE_LOADING, () =>
        {
            Build.Camera();
            Main_Slash slash = Canvas("Main_Slash", typeof(Main_Slash)).GetComponent<Main_Slash>();
            // These two fields are not of a type Fill handles, so they are set here; Fill then
            // fills the rest.
            slash.m_fWaittingTimeToLoadGame = 3f;
            slash.LIST_GAMEOBJECT_INSTANCE = listPersistent;
            Fill(slash);
        });

        EngineHost.RegisterScene(TheStringDefine.SCENE_MENU, () =>
        {
            Build.Camera();
            Fill(Canvas("Main_Menu", typeof(Main_Menu)).GetComponent<Main_Menu>());
        });

        EngineHost.RegisterScene(TheStringDefine.SCENE_LEVEL_SELECTION, () =>
        {
            Build.Camera();
            Main_LevelSelection ls = Canvas("Main_LevelSelection", typeof(Main_LevelSelection)).GetComponent<Main_LevelSelection>();
            // The worlds are set before Fill(ls), which skips fields already holding a live
            // object. The sprite array is not a type Fill handles, so its four entries, for 0 to 3
            // stars, are set here.
            ls.m_objWorldGrass = World(ThePlayerManager.MY_WORLD.GRASS_LANDS, ls.transform);
            ls.m_objWorldSnow = World(ThePlayerManager.MY_WORLD.SNOW_LANDS, ls.transform);
            ls.m_objWorldRiver = World(ThePlayerManager.MY_WORLD.FREEZE_LANDS, ls.transform);
            ls.m_arrSpriteLevel = new[] { Spr("Level_0_Star"), Spr("Level_1_Star"), Spr("Level_2_Star"), Spr("Level_3_Star") };
            Fill(ls);
        });

        EngineHost.RegisterScene(TheStringDefine.SCENE_GAMEPLAY, gameplay.Scene);
        EngineHost.RegisterScene(TheStringDefine.SCENE_HERO_ROOM, HeroRoom);
        EngineHost.RegisterScene(TheStringDefine.SCENE_TOWER_INFO, TowerInfo);
    }

    /// <summary>A world map: a scroll view with the map, the level buttons (0 stars, 1 number) and the ray.</summary>
    private static GameObject World(ThePlayerManager.MY_WORLD eWorld, Transform pParent)
    {
        TheWorldSelection w = Obj("World_" + eWorld, pParent, typeof(TheWorldSelection)).GetComponent<TheWorldSelection>();
        w.m_eWorld = eWorld;
        // MapSize asks for a RectTransform, so Obj creates it with one and does not add a second.
        w.m_MapSize = Obj("MapSize", Obj("Scroll", w.transform, typeof(ScrollRect)).transform, typeof(RectTransform), typeof(Image)).transform;
        w.m_LevelGroup = Obj("LevelGroup", w.transform).transform;
        // Six level buttons: x = -5 + 2i gives -5, -3, -1, 1, 3, 5, and y alternates 0 for even i
        // and 1.5 for odd i, so Level_1 sits at (-5, 0) and Level_2 at (-3, 1.5).
        for (int i = 0; i < 6; i++)
        {
            GameObject b = Obj("Level_" + (i + 1), w.m_LevelGroup, new Vector3(-5 + 2 * i, (i % 2) * 1.5f, 0), typeof(Image), typeof(Button), typeof(ButtonLevel));
            // Stars is added before Number, and that order sets their child indices.
            Img("Stars", b.transform);
            Txt("Number", b.transform);
        }
        w.m_objLevelRay = Obj("LevelRay", w.transform);
        return w.gameObject;
    }

    private static void HeroRoom()
    {
        Build.Camera();
        Main_HeroesRoom room = Canvas("Main_HeroesRoom", typeof(Main_HeroesRoom)).GetComponent<Main_HeroesRoom>();
        // The info panel starts inactive. Its parts are made as its children by hand, so the later
        // Fill(room) leaves these fields alone.
        GameObject info = room.m_objScreenInfo = Off(Obj("ScreenInfo", room.transform));
        room.m_buCloseScreenInfo = Btn("ScreenInfo_Close", info.transform);
        room.m_txtScHeroName = Txt("HeroName", info.transform);
        room.m_txtScLevelTitle = Txt("LevelTitle", info.transform, "LEVEL");
        room.m_txtScLevel = Txt("Level", info.transform);
        room.m_txtNextLevel = Txt("NextLevel", info.transform, "NEXT LEVEL");
        room.m_txtScInfoDistance = Stat("Distance", info.transform);
        room.m_txtScInfoReload = Stat("Reload", info.transform);
        room.m_txtScInfoTimelife = Stat("Timelife", info.transform);
        room.m_txtScInfoDamage = Stat("Damage", info.transform);
        room.m_txtScContent = Txt("Content", info.transform);
        room.m_imaScIcon = Img("Icon", info.transform);
        // One track for each HERO value, named like HeroTrack_Hero_Magic.
        Fill(room);
        foreach (TheHeroManager.HERO e in Enum.GetValues(typeof(TheHeroManager.HERO)))
        {
            HeroTrack track = Obj("HeroTrack_" + e, room.transform, typeof(HeroTrack)).GetComponent<HeroTrack>();
            track.m_eHero = e;
            track.m_fxHeroUpgrade = Off(Obj("m_fxHeroUpgrade_" + e, track.transform, typeof(TimeLife)));
            // m_fxHeroUpgrade is already set, so Fill skips it. The suffix "_" + e keeps the
            // children of different tracks apart by name.
            track.m_fxHeroUpgrade.GetComponent<TimeLife>().m_fTimeLife = 1f;
            Fill(track, "_" + e);
        }
    }

    /// <summary>A stat of the info panel: 0 the value, 1 its label.</summary>
    private static Text Stat(string pName, Transform pParent)
    {
        // For "Distance" this makes Distance with children Distance_Value and Distance_Label, the
        // label reading "DISTANCE"; only the value Text is returned.
        Transform t = Obj(pName, pParent).transform;
        Text value = Txt(pName + "_Value", t);
        Txt(pName + "_Label", t, pName.ToUpper());
        return value;
    }

    private static void TowerInfo()
    {
        Build.Camera();
        Main_TowerInfo ti = Canvas("Main_TowerInfo", typeof(Main_TowerInfo)).GetComponent<Main_TowerInfo>();
        ti.LIST_BUTTON = new List<Main_TowerInfo.TOWER_INFO>();
        // One info button per tower type in Gameplay.ARR_TOWER. Each entry gets placeholder
        // sprites named after the type plus "_Button" and "_Tower".
        foreach (TheTowerConfig.TOWER_TYPE e in Gameplay.ARR_TOWER)
        {
            Button b = Obj("Info_" + e, ti.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            Img("Icon", b.transform);
            ti.LIST_BUTTON.Add(new Main_TowerInfo.TOWER_INFO { pButton = b, pIconButton = Spr(e + "_Button"), pIconTower = Spr(e + "_Tower"), pTower = e });
        }
        Fill(ti);
    }
}
