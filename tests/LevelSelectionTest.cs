/*
 * Checks the level selection screen against saved star lists: which levels open, their star
 * sprites and totals, the world picker, the stage popup with its info and fight button, the
 * free-gem video and the bug report mail. ToLevelSelection replaces the three saved lists after
 * the menu loads and before m_buPlay is clicked, so the screen builds itself from those values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTest : GameTest
{
    private void ToLevelSelection(int[] arrStar1, int[] arrStar2, int[] arrStar3)
    {
        StartToMenu();
        ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1 = new List<int>(arrStar1);
        ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_2 = new List<int>(arrStar2);
        ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_3 = new List<int>(arrStar3);
        Click("m_buPlay");
        Assert.Equal("LevelSelection", EngineHost.ActiveScene);
    }

    [Fact]
    public void LevelSelection_OpensLevelsBySavedStars_WithStarSprites_TotalAndGems()
    {
        ToLevelSelection(new[] { 3, 2 }, new[] { 3, 1 }, new[] { 3 });
        Assert.True(Shown("Level_1"));
        Assert.True(Shown("Level_2"));
        Assert.False(Shown("Level_3"));
        // In each level button, child 1 holds the level number and child 0 the star image, whose
        // sprite name gives the stars shown.
        Assert.Equal("1", Host.Find("Level_1").transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("Level_3_Star", Host.Find("Level_1").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("Level_1_Star", Host.Find("Level_2").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("4/18", TextOf("m_txtTotalStar"));
        // m_txtPlayerCoin shows the gem count, which is 100 at the start.
        Assert.Equal("100", TextOf("m_txtPlayerCoin"));

        Click("m_buBack");
        Assert.Equal("Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void LevelSelection_NoStars_ShowsOnlyTheFirstLevel()
    {
        ToLevelSelection(new int[0], new int[0], new int[0]);
        Assert.True(Shown("Level_1"));
        Assert.False(Shown("Level_2"));
        // With no stars saved, level 1 shows the zero-star sprite and the total is 0 of 18.
        Assert.Equal("Level_0_Star", Host.Find("Level_1").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("0/18", TextOf("m_txtTotalStar"));
    }

    [Fact]
    public void WorldPicker_CyclesWorlds_ComingSoonIsGreyAndRefused_DoneShowsSnow()
    {
        ToLevelSelection(new int[0], new int[0], new int[0]);
        // Map_Back from GRASS LANDS wraps to an entry marked as coming soon. That entry is grey,
        // and Done refuses it: the picker stays open and the world is unchanged.
        Click("m_buMap");
        Assert.Equal("GRASS LANDS", TextOf("m_txtNameMap_Map"));
        Click("Map_Back");
        Assert.Equal("Comming soon...", TextOf("m_txtNameMap_Map"));
        Assert.Equal(Color.gray, Host.Find("m_imageIconMap_Map").GetComponent<Image>().color);
        Click("Map_Done");
        Assert.True(Shown("Screen_Map"));
        Assert.Equal(ThePlayerManager.MY_WORLD.GRASS_LANDS, ThePlayerManager.Instance.eCurrentWorld);

        // Two Map_Next clicks from there reach SNOW LANDS. Done accepts it, closes the picker and
        // swaps the world object shown.
        Click("Map_Next");
        Click("Map_Next");
        Assert.Equal("SNOW LANDS", TextOf("m_txtNameMap_Map"));
        Assert.Equal(Color.white, Host.Find("m_imageIconMap_Map").GetComponent<Image>().color);
        Click("Map_Done");
        Assert.False(Shown("Screen_Map"));
        Assert.Equal(ThePlayerManager.MY_WORLD.SNOW_LANDS, ThePlayerManager.Instance.eCurrentWorld);
        Assert.True(Shown("World_SNOW_LANDS"));
        Assert.False(Shown("World_GRASS_LANDS"));
    }

    [Fact]
    public void StagePopup_ChoosesTheFirstOpenStage_ShowsItsInfo_FightOpensItsBattle()
    {
        ToLevelSelection(new[] { 3 }, new int[0], new int[0]);
        // With one stage of level 1 won, stage 1 shows a white star image, stage 3 is grey, and
        // the popup picks stage 2, the first open stage not yet won.
        Click("Level_1");
        Assert.Equal("LEVEL 1", TextOf("m_txtTitle_MiniMap"));
        Assert.Equal("1 - 2", Host.Find("Stage_2").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(Color.white, Host.Find("Stage_1").transform.GetChild(3).GetComponent<Image>().color);
        Assert.Equal(Color.gray, Host.Find("Stage_3").GetComponent<Image>().color);

        // Stage 2 is open and not yet won, so it is chosen by itself.
        Assert.Equal(2, ThePlayerManager.Instance.iMiniLevel);
        Assert.Equal("NORMAL", TextOf("m_txtInfo_Difficult_MiniMap"));
        Assert.Equal("Lives: 20", TextOf("m_txtInfo_Live_MiniMap"));
        Assert.Equal("Waves: 4", TextOf("m_txtInfo_Wave_MiniMap"));
        Assert.Equal("20 GEMS", TextOf("m_txtInfo_GiftGem_MiniMap"));

        // Choosing the locked stage still sets its HARD difficulty, but it hides the fight button.
        Click("Stage_3");
        Assert.Equal(ThePlayerManager.DIFFICUTS.HARD, ThePlayerManager.Instance.eDifficuts);
        Assert.False(Shown("m_buFight_MiniMap"));
        // Stage 1 is EASY with 3 waves, and Fight opens the LEVEL_0_1 battle.
        Click("Stage_1");
        Assert.Equal("EASY", TextOf("m_txtInfo_Difficult_MiniMap"));
        Assert.Equal("Waves: 3", TextOf("m_txtInfo_Wave_MiniMap"));
        Click("m_buFight_MiniMap");
        Assert.Equal("Gameplay", EngineHost.ActiveScene);
        Assert.Equal("LEVEL_0_1(Clone)", TheLevel.Instance.name);
    }

    [Fact]
    public void FreeGems_WatchedVideo_AddsGems_SavesThem_AndTheLabelFollows()
    {
        ToLevelSelection(new int[0], new int[0], new int[0]);
        // The label promises 10 gems, which matches the step from 100 to 110.
        Assert.Equal("+10\n GEMS", Host.Find("m_buFreeGem").GetComponentInChildren<Text>().text);
        Printed();
        Click("m_buFreeGem");
        Assert.Contains("ADS: rewarded video", Printed());
        Assert.Equal(110, ThePlayerManager.Instance.iMyGem);
        Assert.Equal("110", TextOf("m_txtPlayerCoin"));

        // Restarting to the menu still shows 110, so the gems were saved.
        StartToMenu();
        Assert.Equal(110, ThePlayerManager.Instance.iMyGem);
    }

    [Fact]
    public void BugReport_MailsWithTheGamesName()
    {
        ToLevelSelection(new int[0], new int[0], new int[0]);
        Printed();
        // The click prints an open-URL line for a mail link whose subject carries the bug report
        // tag and the game's name.
        Click("m_buBugReport");
        Assert.Contains("OPEN URL: mailto:support@studio.example?subject=[BUG REPORT] Example Defence", Printed());
    }
}
