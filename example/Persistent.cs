// The host's persistent prefabs, made by the loading screen (Main_Slash) and kept across scenes:
// the managers and ThePopUpManager with its popups. The inspector's values are chosen here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Make builds the persistent prefabs in a fixed order and returns them as a list. It needs a
/// Gameplay instance only for the tower, hero and enemy managers. PopUps builds the popup canvas
/// with the helpers PopUp, Offer and SkillTrack.
/// </summary>
internal static class Persistent
{
    public static List<GameObject> Make(Gameplay pGameplay)
    {
        List<GameObject> list = new List<GameObject>();

        GameObject go = EngineHost.Prefab("ThePlayerManager", typeof(ThePlayerManager));
        ThePlayerManager player = go.GetComponent<ThePlayerManager>();
        // Three star slots, as Gameplay makes three mini levels per level and the mini map has
        // three stage cards.
        player.arrMiniLevelStar = new int[3];
        // A chained assignment: all four skill counts start at 2.
        player.iNumSkillFreeze = player.iNumSkillBoom = player.iNumSkillUpgrade = player.iNumSkillThunder = 2;
        list.Add(go);

        // Each call builds new tower, hero and enemy prefabs inside its manager.
        list.Add(pGameplay.TowerConfig());
        list.Add(pGameplay.HeroManager());
        list.Add(pGameplay.EvilConfig());

        go = EngineHost.Prefab("TheGameDataManager", typeof(TheGameDataManager));
        TheGameDataManager data = go.GetComponent<TheGameDataManager>();
        data.SHOWING_NAME = "Example Defence";
        data.GEM_FREE_REWARDED_VIDEO = 10;
        data.GEM_SKILL_SUPPORT_FREEZE = 20;
        data.GEM_SKILL_SUPPORT_EXPLOSION = 25;
        data.GEM_SKILL_SUPPORT_UPGRADE = 30;
        data.GEM_SKILL_SUPPORT_THUNDER = 25;
        data.LIST_IAP_GEM_CONFIG = new List<TheGameDataManager.IAP_GEM_CONFIG>();
        // Parallel arrays for five gem packs, matching the five pack buttons built in PopUps.
        int[] arrGem = { 100, 250, 600, 1400, 3000 };
        float[] arrPrice = { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f };
        for (int i = 0; i < 5; i++) data.LIST_IAP_GEM_CONFIG.Add(new TheGameDataManager.IAP_GEM_CONFIG { iGem = arrGem[i], fDollarPrice = arrPrice[i] });
        data.LIST_SHOP_COIN = new List<TheGameDataManager.SHOP_COIN>();
        // Coin packs grow with the square of i + 1: i = 0 gives 100 coins for 10 gems and i = 3
        // gives 1600 for 160, always 10 coins per gem.
        for (int i = 0; i < 4; i++) data.LIST_SHOP_COIN.Add(new TheGameDataManager.SHOP_COIN { iAddCoin = 100 * (i + 1) * (i + 1), iGemPrice = 10 * (i + 1) * (i + 1) });
        // Three worlds, but only the third is set to CommingSoon. Gameplay registers levels for
        // the first two only.
        data.LIST_DATA_STATUS = new List<TheGameDataManager.DATA_WORLD>
        {
            new TheGameDataManager.DATA_WORLD { NameWorld = "GRASS LANDS", m_SpriteIconMap = Spr("Map_Grass"), eWorld = ThePlayerManager.MY_WORLD.GRASS_LANDS },
            new TheGameDataManager.DATA_WORLD { NameWorld = "SNOW LANDS", m_SpriteIconMap = Spr("Map_Snow"), eWorld = ThePlayerManager.MY_WORLD.SNOW_LANDS },
            new TheGameDataManager.DATA_WORLD { NameWorld = "FREEZE LANDS", m_SpriteIconMap = Spr("Map_Freeze"), eWorld = ThePlayerManager.MY_WORLD.FREEZE_LANDS,
                                                eDataStatus = TheGameDataManager.DATA_STATUS.CommingSoon },
        };
        list.Add(go);

        list.Add(EngineHost.Prefab("ThePlayerSavingData", typeof(ThePlayerSavingData)));

        // Two audio managers, sound first and then music, built the same way with the same three
        // star clips.
        for (int i = 0; i < 2; i++)
        {
            go = EngineHost.Prefab(i == 0 ? "TheAudioManager_Sound" : "TheAudioManager_Music", typeof(AudioSource), typeof(TheAudioManager));
            // Fill is given no suffix here, unlike the popups.
            TheAudioManager audio = Fill(go.GetComponent<TheAudioManager>());
            audio.m_eAudio = i == 0 ? TheAudioManager.AUDIO.Sound : TheAudioManager.AUDIO.Music;
            audio.m_arrAuStar = new[] { Clip("Star_1"), Clip("Star_2"), Clip("Star_3") };
            list.Add(go);
        }

        list.Add(PopUps());
        list.Add(EngineHost.Prefab("TheAdmobManager", typeof(TheAdmobManager)));
        list.Add(EngineHost.Prefab("ThePlayGoogle", typeof(ThePlayGoogle)));

        go = EngineHost.Prefab("ThePromotionCross", typeof(ThePromotionCross));
        // A list with a single promotion entry.
        go.GetComponent<ThePromotionCross>().LIST_APP_PROMOTION = new List<ThePromotionCross.APP_PROMOTION>
        {
            new ThePromotionCross.APP_PROMOTION { m_sprIcon = Spr("Promotion_1"), m_strLink = "https://play.google.com/store/apps/details?id=com.example.castle" },
        };
        list.Add(go);

        list.Add(EngineHost.Prefab("TheIAPManager", typeof(TheIAPManager)));
        list.Add(EngineHost.Prefab("GoogleAnalyticsV4", typeof(GoogleAnalyticsV4)));
        return list;
    }

    /// <summary>ThePopUpManager and its popups, all closed.</summary>
    private static GameObject PopUps()
    {
        GameObject root = EngineHost.Prefab("ThePopUpManager", typeof(Canvas), typeof(ThePopUpManager));
        ThePopUpManager pm = root.GetComponent<ThePopUpManager>();
        Transform t = root.transform;

        // These three popups need nothing beyond what PopUp fills.
        pm.POPUP_NOTE = PopUp<Screen_Note>("Screen_Note", t).gameObject;
        pm.POP_SETTING = PopUp<Screen_Setting>("Screen_Setting", t).gameObject;
        pm.POP_ABOUT = PopUp<Screen_About>("Screen_About", t).gameObject;

        Screen_Map map = PopUp<Screen_Map>("Screen_Map", t);
        // The map buttons are wired by method name to Screen_Map's handlers.
        Btn("Map_Next", map.transform, map, nameof(Screen_Map.Button_NextMap));
        Btn("Map_Back", map.transform, map, nameof(Screen_Map.Button_BackMap));
        Btn("Map_Done", map.transform, map, nameof(Screen_Map.Button_Done));
        Btn("Map_Close", map.transform, map, nameof(Screen_Map.Button_Close));
        pm.POP_MAP = map.gameObject;

        Screen_Tutorial tutorial = PopUp<Screen_Tutorial>("Screen_Tutorial", t);
        tutorial.arr_ButtonTutorialFirstLevel = new Button[4];
        string[] arrStep = { "Tap a build spot to build a tower.", "Press play to call the first wave.", "Use skills and heroes on the road.", "Keep your hearts!" };
        // Four tutorial buttons, each made with its step text.
        for (int i = 0; i < 4; i++) tutorial.arr_ButtonTutorialFirstLevel[i] = Btn("Tutorial_" + (i + 1), tutorial.transform, arrStep[i]);
        pm.POP_TUTORIAL = tutorial.gameObject;

        Screen_Rating rating = PopUp<Screen_Rating>("Screen_Rating", t);
        rating.m_arrButtonStar = new Button[5];
        for (int i = 0; i < 5; i++) rating.m_arrButtonStar[i] = Btn("Rating_Star_" + (i + 1), rating.transform);
        pm.POP_RATING = rating.gameObject;

        Screen_MiniMap mini = PopUp<Screen_MiniMap>("Screen_MiniMap", t);
        Btn("MiniMap_Close", mini.transform, mini, nameof(Screen_MiniMap.Button_Close));
        // m_buFight is not set in this method; it must come from the Fill inside PopUp, which is
        // why this popup is filled at creation.
        mini.m_buFight.onClick.AddPersistentListener(mini, nameof(Screen_MiniMap.Button_Fight));
        Transform cards = Obj("Stages", mini.transform).transform;
        mini.m_arrMiniMap = new TheMiniMap[3];
        for (int i = 0; i < 3; i++)
        {
            // The cards sit at x = -3, 0 and 3 and get m_iIndex 1 to 3; each click calls its own
            // Button_Play.
            GameObject card = Obj("Stage_" + (i + 1), cards, new Vector3(-3 + 3 * i, 0, 0), typeof(Image), typeof(Button), typeof(TheMiniMap));
            TheMiniMap m = card.GetComponent<TheMiniMap>();
            m.m_iIndex = i + 1;
            m.m_txtTitle = Txt("Title", card.transform);
            m.m_arrStar = new[] { Img("Star_1", card.transform), Img("Star_2", card.transform), Img("Star_3", card.transform) };
            Img("Lock", card.transform);
            card.GetComponent<Button>().onClick.AddPersistentListener(m, nameof(TheMiniMap.Button_Play));
            mini.m_arrMiniMap[i] = m;
        }
        pm.POP_MINILEVEL = mini.gameObject;

        // Filling is deferred until the packs exist. It then runs with "_BuyCoin", the same suffix
        // PopUp would derive from "Screen_BuyCoin".
        Screen_BuyCoin gem = PopUp<Screen_BuyCoin>("Screen_BuyCoin", t, false);
        Btn("BuyCoin_Close", gem.transform, gem, nameof(Screen_BuyCoin.Button_Close));
        gem.m_tranButtonShopResize = Obj("Packs", gem.transform, typeof(RectTransform), typeof(GridLayoutGroup)).transform;
        gem.LIST_BUTTON_IAP = new List<Button>();
        // Five pack buttons, one per gem pack in LIST_IAP_GEM_CONFIG.
        for (int i = 0; i < 5; i++) gem.LIST_BUTTON_IAP.Add(Offer("Pack_" + (i + 1), gem.m_tranButtonShopResize).GetComponent<Button>());
        Fill(gem, "_BuyCoin");
        pm.POPUP_IAP_GEM = gem.gameObject;

        // This popup and the coin shop are never filled; every field they use is set below.
        Screen_ShopSub skill = PopUp<Screen_ShopSub>("Screen_ShopSub", t, false);
        Btn("ShopSkill_Close", skill.transform, skill, nameof(Screen_ShopSub.ButonClose));
        skill.m_txtUserGem = Txt("m_txtUserGem", skill.transform);
        skill.m_buCallGemIap = Btn("m_buCallGemIap", skill.transform);
        skill.m_buSkillFreeze = SkillTrack("Freeze", skill.transform);
        skill.m_buSkillExploision = SkillTrack("Boom", skill.transform);
        skill.m_buSkillUpgrade = SkillTrack("Upgrade", skill.transform);
        skill.m_buThunder = SkillTrack("Thunder", skill.transform);
        pm.POP_SHOPSKILL = skill.gameObject;

        Screen_ShopCoin coin = PopUp<Screen_ShopCoin>("Screen_ShopCoin", t, false);
        Btn("ShopCoin_Close", coin.transform, coin, nameof(Screen_ShopCoin.ButtonClose));
        coin.m_txtGem = Txt("m_txtGem", coin.transform);
        coin.m_txtCoin = Txt("m_txtCoin", coin.transform);
        coin.m_buAddGem = Btn("m_buAddGem", coin.transform);
        coin.m_arrButtonBuyCoin = new GameObject[4];
        // Four coin offers, one per LIST_SHOP_COIN entry.
        for (int i = 0; i < 4; i++) coin.m_arrButtonBuyCoin[i] = Offer("Coins_" + (i + 1), coin.transform);
        pm.POP_SHOP_COIN = coin.gameObject;
        return root;
    }

    /// <summary>A closed popup; its filled children are named after their fields and the popup.</summary>
    private static T PopUp<T>(string pName, Transform pParent, bool bFill = true) where T : MonoBehaviour
    {
        T s = Off(Obj(pName, pParent, typeof(T))).GetComponent<T>();
        // The suffix drops "Screen" from the name, so "Screen_Map" fills with "_Map".
        return bFill ? Fill(s, pName.Replace("Screen", "")) : s;
    }

    /// <summary>A shop offer: 0 amount, 1 icon, 2 price button (its Text first), 3 note.</summary>
    private static GameObject Offer(string pName, Transform pParent)
    {
        GameObject go = Obj(pName, pParent, typeof(Image), typeof(Button));
        Txt("Amount", go.transform);
        Img("Icon", go.transform);
        // The buy button is named after the offer, e.g. "Pack_1_Buy".
        Btn(pName + "_Buy", go.transform);
        Txt("Note", Obj("Note", go.transform).transform);
        return go;
    }

    /// <summary>A skill track: 0 name, 1 icon, 2 buy button (price Text first), 3 content, 4 count.</summary>
    private static Button SkillTrack(string pName, Transform pParent)
    {
        Transform track = Obj("Track_" + pName, pParent).transform;
        // The track's name text is the upper-cased argument, e.g. "FREEZE".
        Txt("Name", track, pName.ToUpper());
        Img("Icon", track);
        Button b = Btn("Buy_" + pName, track);
        Txt("Content", track);
        Txt("Count", Obj("Count", track).transform);
        return b;
    }
}
