/*
 * Drives the game through its menus with simulated clicks and checks what the menu-side screens
 * show and keep. The screens covered are the gem shop, the hero room, the tower info screen and
 * saving across restarts. Each test reaches its screen through StartToMenu and Click, then checks
 * the results in three places: the UI texts, the manager singletons, and the save file at
 * TheStringDefine.LINK_STOGE_DATA. Store payments are refused unless AppStore.s_bPaysForTest is
 * set. The tests that set it clear it again so later tests see unpaid purchases. The starting
 * balance is 100 gems, and the gem counts below are worked from it.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GemShopTest : GameTest
{
    /// <summary>
    /// Shared route for the gem shop tests: menu, play, then the buy-coin button. It asserts the
    /// gem shop screen is up, so a broken route fails here and not in a later check.
    /// </summary>
    private void ToGemShop()
    {
        StartToMenu();
        Click("m_buPlay");
        Click("m_buBuyCoin");
        Assert.True(Shown("Screen_BuyCoin"));
    }

    [Fact]
    public void GemShop_ShowsThePacks_TheStoreAnswersUnpaid_NoGems()
    {
        ToGemShop();
        Assert.Equal("100 GEMS", Host.Find("Pack_1").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("$ 19.99", Host.Find("Pack_5_Buy").GetComponentInChildren<Text>().text);
        // The result of this call is thrown away, so the Contains check after the click reads only
        // the output that follows it.
        Printed();
        Click("Pack_1");
        Assert.Contains("STORE: purchase of com.example.lorddefense.pack_1 not paid", Printed());
        // A refused payment leaves the starting 100 gems untouched.
        Assert.Equal(100, ThePlayerManager.Instance.iMyGem);
    }

    [Fact]
    public void GemShop_PaidPack_AddsItsGems_SavesThem()
    {
        ToGemShop();
        AppStore.s_bPaysForTest = true;
        // Pack_3 is paid this time, so 100 + 600 gives the 700 shown on both the shop label and
        // the menu label.
        Click("Pack_3");
        Assert.Equal(700, ThePlayerManager.Instance.iMyGem);
        Assert.Equal("700", TextOf("m_txtUserGem_BuyCoin"));
        Assert.Equal("700", TextOf("m_txtPlayerCoin"));
        // Cleared before the restart so later tests again see refused payments.
        AppStore.s_bPaysForTest = false;

        // A second start reloads the managers, so the count can only be 700 here if it reached the
        // save data.
        StartToMenu();
        Assert.Equal(700, ThePlayerManager.Instance.iMyGem);
    }

    [Fact]
    public void GemShop_FreeGems_ByRewardedVideo()
    {
        ToGemShop();
        Assert.Equal("+10\n GEMS", Host.Find("m_buFreeGem_BuyCoin").GetComponentInChildren<Text>().text);
        // The rewarded video adds the 10 gems shown on the button: 100 + 10 = 110. Closing the
        // shop must carry the new count to the menu label too.
        Click("m_buFreeGem_BuyCoin");
        Assert.Equal("110", TextOf("m_txtUserGem_BuyCoin"));
        Click("BuyCoin_Close");
        Assert.Equal("110", TextOf("m_txtPlayerCoin"));
    }
}

public class HeroRoomTest : GameTest
{
    /// <summary>
    /// Shared route for the hero room tests. It ends by checking the active scene, so each test
    /// starts from the hero room itself.
    /// </summary>
    private void ToHeroRoom()
    {
        StartToMenu();
        Click("m_buPlay");
        Click("m_buHeroRoom");
        Assert.Equal("HeroRoom", EngineHost.ActiveScene);
    }

    /// <summary>
    /// Reads a hero's entry by casting the enum value to an index into LIST_HERO_IN_GAME, so enum
    /// order must match list order.
    /// </summary>
    private static TheHeroManager.INFOR_HERO Hero(TheHeroManager.HERO e) { return TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)e]; }

    [Fact]
    public void HeroesRoom_ShowsEachHero_UnlockedUpgradesWithGems_Saved()
    {
        ToHeroRoom();
        Assert.Equal("WIZARD", TextOf("m_txtHeroName_Hero_Magic"));
        Assert.Equal("1.5m", TextOf("m_txtInfoDistance_Hero_Magic"));
        Assert.Equal("Hero_Magic_Icon", Host.Find("m_iHeroIcon_Hero_Magic").GetComponent<Image>().sprite.name);
        Assert.Equal("20", Host.Find("m_buUpgrade_Hero_Magic").GetComponentInChildren<Text>().text);
        Assert.True(Shown("m_objLock_Hero_Arrow"));
        Assert.Equal("$0.99", Host.Find("m_buBuy_Hero_Arrow").GetComponentInChildren<Text>().text);
        Assert.False(Shown("m_buUpgrade_Hero_Arrow"));

        Printed();
        // An upgrade costs 20 gems (100 - 20 = 80) and raises the Wizard from level 1 to 2. Its
        // stats step as distance 1.5 to 1.55, reload 1 to 0.95, lifetime 20 to 22 and damage 10 to
        // 12. The analytics line and the save file tag are checked as well.
        Click("m_buUpgrade_Hero_Magic");
        Assert.Equal(80, ThePlayerManager.Instance.iMyGem);
        Assert.Equal("80", TextOf("m_txtGems"));
        Assert.Equal("2", TextOf("m_txtLevel_Hero_Magic"));
        Assert.Equal("1.55m", TextOf("m_txtInfoDistance_Hero_Magic"));
        Assert.Equal("0.95s", TextOf("m_txtInfoReload_Hero_Magic"));
        Assert.Equal("22s", TextOf("m_txtInfoTimelife_Hero_Magic"));
        Assert.Equal("12", TextOf("m_txtInfoDamage_Hero_Magic"));
        Assert.Contains("ANALYTICS: event HEROES_UPGRADE Hero_Magic | LEVEL: 2", Printed());
        Assert.Contains("<HERO_MAGIC_LEVEL>2</HERO_MAGIC_LEVEL>", File.ReadAllText(TheStringDefine.LINK_STOGE_DATA));

        Click("m_buBack");
        Assert.Equal("LevelSelection", EngineHost.ActiveScene);
    }

    [Fact]
    public void HeroUpgrade_StaysWithinTheLimits_NothingAtTheTopLevel()
    {
        ToHeroRoom();
        TheHeroManager.INFOR_HERO h = Hero(TheHeroManager.HERO.Hero_GunMan);
        // Each stat is set just short of its limit, so one upgrade step would overshoot. The
        // assert then expects the capped values: distance 1.98 to 2, reload 0.22 to 0.2, damage 49
        // to 50, lifetime 59 to 60.
        h.eHero_Distance = 1.98f;
        h.eHero_TimeReload = 0.22f;
        h.eHero_Damege_Bow = 49;
        h.eHero_TimeLife = 59f;
        // The changed entry is written back to slot 0, the slot that Hero(Hero_GunMan) reads
        // afterwards.
        TheHeroManager.Instance.LIST_HERO_IN_GAME[0] = h;
        Click("m_buUpgrade_Hero_GunMan");
        h = Hero(TheHeroManager.HERO.Hero_GunMan);
        Assert.Equal(new[] { 2f, 0.2f, 50f, 60f }, new[] { h.eHero_Distance, h.eHero_TimeReload, h.eHero_Damege_Bow, h.eHero_TimeLife });

        // At the top level an upgrade click must spend nothing and leave the level at m_iMaxLevel,
        // which this assert pins to 20.
        h.eLevel = TheHeroManager.Instance.m_iMaxLevel;
        TheHeroManager.Instance.LIST_HERO_IN_GAME[0] = h;
        int iGem = ThePlayerManager.Instance.iMyGem;
        Click("m_buUpgrade_Hero_GunMan");
        Assert.Equal(iGem, ThePlayerManager.Instance.iMyGem);
        Assert.Equal(20, Hero(TheHeroManager.HERO.Hero_GunMan).eLevel);
    }

    [Fact]
    public void HeroUpgrade_TooFewGems_NoteThenGemShop()
    {
        ToHeroRoom();
        // Five gems is below the 20-gem upgrade cost, so the level stays 1. A note appears
        // instead, and its OK button leads to the gem shop.
        ThePlayerManager.Instance.iMyGem = 5;
        Click("m_buUpgrade_Hero_Magic");
        Assert.Equal(1, Hero(TheHeroManager.HERO.Hero_Magic).eLevel);
        Assert.Equal("Not enghout gem! Get gems now?", TextOf("m_txtContent_Note"));
        Click("m_buOk_Note");
        Assert.True(Shown("Screen_BuyCoin"));
    }

    [Fact]
    public void LockedHero_BuyGoesToTheStore_UnpaidStaysLocked_PaidUnlocksAndSaves()
    {
        ToHeroRoom();
        Printed();
        // With payment refused, the store prints its notice and the hero stays locked.
        Click("m_buBuy_Hero_Arrow");
        Assert.Contains("STORE: purchase of com.example.lorddefense.hero.arrow not paid", Printed());
        Assert.False(Hero(TheHeroManager.HERO.Hero_Arrow).bUnlocked);

        AppStore.s_bPaysForTest = true;
        // After a paid buy, the lock overlay is hidden, the upgrade button appears and the unlock
        // is saved. The save file holds this hero's unlock under the tag checked below.
        Click("m_buBuy_Hero_StoneMan");
        Assert.True(Hero(TheHeroManager.HERO.Hero_StoneMan).bUnlocked);
        Assert.False(Shown("m_objLock_Hero_StoneMan"));
        Assert.True(Shown("m_buUpgrade_Hero_StoneMan"));
        Assert.Contains("<HERO_VIKING_WAS_UNLOCKED>true</HERO_VIKING_WAS_UNLOCKED>", File.ReadAllText(TheStringDefine.LINK_STOGE_DATA));
    }

    [Fact]
    public void MoreInfo_ShowsCurrentAndNextStats_CloseClosesIt()
    {
        ToHeroRoom();
        // The info panel shows each stat as the current value followed by the next level's value,
        // with level 1 of 20.
        Click("m_buMoreInfo_Hero_Magic");
        Assert.Equal("WIZARD", TextOf("HeroName"));
        Assert.Equal("1/20", TextOf("Level"));
        Assert.Equal("1->0.95s", TextOf("Reload_Value"));
        Assert.Equal("20->22s", TextOf("Timelife_Value"));
        Assert.Equal("10->12", TextOf("Damage_Value"));
        Click("ScreenInfo_Close");
        Assert.False(Shown("ScreenInfo"));
    }
}

public class TowerInfoTest : GameTest
{
    [Fact]
    public void TowerInfo_ShowsEachTowerByLevel_NextAndBackWrap()
    {
        // The list is reversed after the menu has loaded, so each info button must find its tower
        // by identity and not by position.
        StartToMenu();
        // The buttons need not come in the order of the tower list.
        TheTowerConfig.Instance.LIST_TOWER_IN_GAME.Reverse();
        Click("m_buPlay");
        Click("m_buTowerInfo");
        Assert.Equal("TowerInfo", EngineHost.ActiveScene);
        Assert.Equal("MAGIC TOWER", TextOf("m_txtTowerHero"));
        Click("Info_Store");
        Assert.Equal("STONE TOWER", TextOf("m_txtTowerHero"));
        Assert.Equal("The stone tower guards the road.", TextOf("m_txtContent"));
        Assert.Equal("Store_Tower", Host.Find("m_imaTowerSprite").GetComponent<Image>().sprite.name);
        Assert.Equal("LEVEL: 1", TextOf("m_txtLevel"));
        Assert.Equal("2s", TextOf("m_txtReload"));
        Assert.Equal("15", TextOf("m_txtTowerDamage"));

        // Levels run 1 to 7 and wrap at both ends. Back from 2 gives 1, then 7; Next from 7 gives
        // 1. Damage goes from 15 at level 1 to 21 at level 2.
        Click("m_buTowerNext");
        Assert.Equal("LEVEL: 2", TextOf("m_txtLevel"));
        Assert.Equal("21", TextOf("m_txtTowerDamage"));
        Click("m_buTowerBack");
        Click("m_buTowerBack");
        Assert.Equal("LEVEL: 7", TextOf("m_txtLevel"));
        Assert.Equal("TowerLevel_7", Host.Find("m_iTowerLevel").GetComponent<Image>().sprite.name);
        Click("m_buTowerNext");
        Assert.Equal("LEVEL: 1", TextOf("m_txtLevel"));

        Click("m_buBack");
        Assert.Equal("LevelSelection", EngineHost.ActiveScene);
    }
}

public class SavingTest : GameTest
{
    [Fact]
    public void Saving_EverythingComesBackAtTheNextStart()
    {
        StartToMenu();
        // Every kind of saved value is changed here: the gem and skill counts, the difficulty, one
        // hero's unlock flag, level and stats, two star lists, and the sound mute.
        ThePlayerManager p = ThePlayerManager.Instance;
        p.iMyGem = 321;
        p.iNumSkillFreeze = 4; p.iNumSkillBoom = 5; p.iNumSkillUpgrade = 6; p.iNumSkillThunder = 7;
        p.iPercentDifficut = 80;
        TheHeroManager.INFOR_HERO h = TheHeroManager.Instance.LIST_HERO_IN_GAME[3];
        h.bUnlocked = true; h.eLevel = 5; h.eHero_Distance = 1.7f; h.eHero_TimeReload = 0.8f; h.eHero_Damege_Bow = 18; h.eHero_TimeLife = 28f;
        TheHeroManager.Instance.LIST_HERO_IN_GAME[3] = h;
        ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1.Add(3);
        ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_2.Add(2);
        TheAudioManager.So_Instance.TurnOff();
        // The save is triggered by hand before the restart, so the test checks what SAVE_DATA
        // writes and nothing else.
        ThePlayerSavingData.Instance.SAVE_DATA();

        StartToMenu();
        p = ThePlayerManager.Instance;
        Assert.Equal(new[] { 321, 4, 5, 6, 7, 80 }, new[] { p.iMyGem, p.iNumSkillFreeze, p.iNumSkillBoom, p.iNumSkillUpgrade, p.iNumSkillThunder, p.iPercentDifficut });
        h = TheHeroManager.Instance.LIST_HERO_IN_GAME[3];
        Assert.True(h.bUnlocked);
        Assert.Equal(5, h.eLevel);
        Assert.Equal(new[] { 1.7f, 0.8f, 18f, 28f }, new[] { h.eHero_Distance, h.eHero_TimeReload, h.eHero_Damege_Bow, h.eHero_TimeLife });
        // Only slot 3 was changed, so slot 2 must come back locked. This shows the load does not
        // unlock every hero.
        Assert.False(TheHeroManager.Instance.LIST_HERO_IN_GAME[2].bUnlocked);
        Assert.Equal(new List<int> { 3 }, ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1);
        Assert.Equal(new List<int> { 2 }, ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_2);
        // Only the sound player was turned off, so after the restart sound is muted and music is
        // not.
        Assert.True(TheAudioManager.So_Instance.isMute());
        Assert.False(TheAudioManager.Mu_Instance.isMute());
    }
}
