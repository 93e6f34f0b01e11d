/*
 * Checks how a battle is interrupted or ends: pausing, the speed button, victory with stars and
 * gems, and game over with its effects on difficulty, music and the save file. Every class opens a
 * battle through BattleBase. VictoryTest ends it by killing each wave as it comes, and
 * GameOverTest ends it by dropping the hearts to one. Printed() is called and ignored before an
 * action, so the later call is read for that action's output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTest : BattleBase
{
    [Fact]
    public void Pause_StopsTime_ShowsTheBanner_CloseResumes()
    {
        ToBattle(0, 2);
        StartWaves();
        Run(1f);
        // Read here so that the next Printed() holds only the output from the pause click onward.
        Printed();
        Click("m_buPause");
        Assert.True(Shown("Screen_Pause"));
        // A time scale of 0 freezes the enemies even while Host.Wait moves on, which the unchanged
        // position proves.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ADS: banner", Printed());
        EnemyClass e = Enemies().OrderBy(x => x.m_fTimeDelayToMove).First();
        Vector3 v = e.transform.position;
        Host.Wait(2f);
        Assert.Equal(v, e.transform.position);

        Click("m_buClose_Pause");
        Assert.False(Shown("Screen_Pause"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("banner", Printed());
        Host.Wait(1f);
        Assert.NotEqual(v, e.transform.position);
    }

    [Theory]
    [InlineData("m_buMenu_Pause", "Menu")]
    [InlineData("m_buLevelSelection_Pause", "LevelSelection")]
    [InlineData("m_buReplay_Pause", "Gameplay")]
    public void PauseButtons_OpenTheirScenes(string pButton, string pScene)
    {
        ToBattle(0, 2);
        StartWaves();
        Click("m_buPause");
        Click(pButton);
        Assert.Equal(pScene, EngineHost.ActiveScene);
        Assert.False(Shown("Screen_Pause"));
    }

    [Fact]
    public void PauseOptions_OpenTheSettings()
    {
        ToBattle(0, 2);
        Click("m_buPause");
        Click("m_buOption_Pause");
        Assert.True(Shown("Screen_Setting"));
    }

    [Fact]
    public void Faster_TogglesTwoTimes_SpaceStartsThenPausesAndResumes()
    {
        ToBattle(0, 2);
        // m_buFaster switches between 1x and 2x, and its sprite names the speed a click would
        // switch to, m_buFast1x while at 2x.
        Click("m_buFaster");
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal("m_buFast1x", Host.Find("m_buFaster").GetComponent<Image>().sprite.name);
        Click("m_buFaster");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("m_buFast2x", Host.Find("m_buFaster").GetComponent<Image>().sprite.name);

        // With 2x chosen before the start, Space starts the game and keeps 2x. Later Space presses
        // pause to 0 and then resume at 2x, not 1x, with the pause text shown only while paused.
        Click("m_buFaster");
        Host.Execute("key Space");
        Assert.True(Main_GamePlay.Instance.m_bStartedGame);
        Assert.Equal(2f, Time.timeScale);
        Host.Execute("key Space");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("m_objTextPause"));
        Host.Execute("key Space");
        Assert.Equal(2f, Time.timeScale);
        Assert.False(Shown("m_objTextPause"));
    }
}

public class VictoryTest : BattleBase
{
    /// <summary>Kills every enemy of every wave as it comes, with the hearts set before the last.</summary>
    private void WinWith(int pHeart)
    {
        // Each round waits 1.2 s so the next wave spawns, sets the hearts back to pHeart in case
        // enemies got through, and kills every live enemy. The loop stops after 20 rounds.
        StartWaves();
        for (int i = 0; i < 20 && !Shown("Screen_Victory"); i++)
        {
            Run(1.2f);
            ThePlayerManager.Instance.iHeart = pHeart;
            foreach (EnemyClass e in Enemies()) e.HitBullet(-100000);
        }
        Assert.True(Shown("Screen_Victory"));
    }

    [Theory]
    [InlineData(20, 3, 15)]
    [InlineData(10, 2, 8)]
    [InlineData(6, 1, 3)]
    public void Victory_StarsByHeartsLeft_GemsGiven_StarSaved(int pHeart, int pStar, int pGem)
    {
        ToBattle(0, 1);
        WinWith(pHeart);
        // The wait lets the victory screen finish showing its stars before they are counted.
        Run(4f);
        for (int i = 1; i <= 3; i++) Assert.Equal(i <= pStar, Shown("Star_" + i));
        Assert.Equal("  " + pGem, TextOf("m_txtGemGift"));
        Assert.Equal(100 + pGem, ThePlayerManager.Instance.iMyGem);
        Assert.Equal(pStar, ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1[0]);
        Assert.Contains("<USER_GEM>" + (100 + pGem) + "</USER_GEM>", File.ReadAllText(TheStringDefine.LINK_STOGE_DATA));
    }

    [Fact]
    public void Victory_OpensTheNextStage_AndAfterThreeStagesTheNextLevel()
    {
        ToBattle(0, 1);
        WinWith(20);
        // Winning 1-1 opens stage 2 of level 1 but not Level_2. After an entry is added to
        // LIST_STAR_WORLD_GRASS_2 and 1-3 is won, Level_2 appears.
        Click("Victory_Next");
        Assert.Equal("LevelSelection", EngineHost.ActiveScene);
        Assert.False(Shown("Level_2"));
        Click("Level_1");
        Assert.Equal(2, ThePlayerManager.Instance.iMiniLevel);
        Assert.True(Shown("m_buFight_MiniMap"));

        ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_2.Add(2);
        ThePlayerSavingData.Instance.SAVE_DATA();
        ToBattle(0, 3);
        WinWith(20);
        Click("Victory_Menu");
        Assert.Equal("Menu", EngineHost.ActiveScene);
        Click("m_buPlay");
        Assert.True(Shown("Level_2"));
    }

    [Theory]
    [InlineData(2, 1, false, true)]
    [InlineData(2, 1, true, false)]
    [InlineData(1, 1, false, false)]
    [InlineData(2, 2, false, false)]
    public void Victory_RatingPromptOnStageOneOfLevelThreeFiveAndSoOn(int pLevel, int pMini, bool bNever, bool bShown)
    {
        ToBattle(pLevel, pMini);
        if (bNever) PlayerPrefs.SetString(ThePlayerSavingData.LOCK_TICK, "yes");
        WinWith(20);
        Run(4f);
        Assert.Equal(bShown, Shown("Screen_Rating"));
    }
}

public class GameOverTest : BattleBase
{
    private void Lose()
    {
        StartWaves();
        // With one heart, the first enemy to reach the end ends the game. The loop gives up after
        // 600 frames (60 s).
        ThePlayerManager.Instance.iHeart = 1;
        for (int i = 0; i < 600 && !Shown("Screen_GameOver"); i++) Run(0.1f);
        Assert.True(Shown("Screen_GameOver"));
    }

    [Fact]
    public void GameOver_MutesMusic_ShowsTheAd_CountsTheLoss_LowersDifficulty_Saves()
    {
        ToBattle(0, 2);
        Printed();
        Lose();
        Assert.Equal("0", TextOf("m_txtHeart"));
        Assert.True(TheAudioManager.Mu_Instance.isMute());
        Assert.Contains("ADS: interstitial", Printed());
        Assert.Equal(1, ThePlayerManager.Instance.m_iNumOfLoser);
        // One loss lowers the difficulty percent to 90, and that value is what the save file
        // holds.
        Assert.Equal(90, ThePlayerManager.Instance.iPercentDifficut);
        Assert.Contains("<HESO_BALACING>90</HESO_BALACING>", File.ReadAllText(TheStringDefine.LINK_STOGE_DATA));
        Assert.False(TheGameStatusManager.Instance.isPlaying());

        // Replaying unmutes the music and rebuilds the waves with the lowered enemy counts.
        Click("m_buReplay_GameOver");
        Assert.Equal("Gameplay", EngineHost.ActiveScene);
        Assert.False(TheAudioManager.Mu_Instance.isMute());
        // One loss: 6 to 9 enemies less 3 in each mini-wave.
        Assert.All(TheLevel.Instance.LIST_WAVE.SelectMany(w => w.LIST_MINI_WAVE), m => Assert.InRange(m.iNumber, 2, 6));
    }

    [Fact]
    public void GameOver_ManyLosses_LeaveThreeEnemiesAMiniWave()
    {
        StartToMenu();
        // The loss count is set before the scene loads, because the level reads it when building
        // its waves. With 3 losses every mini-wave has exactly 3 enemies.
        ThePlayerManager.Instance.m_iNumOfLoser = 3;
        TheStringDefine.OpenScene_Gameplay();
        Host.Wait(0.1f);
        Assert.All(TheLevel.Instance.LIST_WAVE.SelectMany(w => w.LIST_MINI_WAVE), m => Assert.Equal(3, m.iNumber));
    }

    [Theory]
    [InlineData("m_buMaps_GameOver", "LevelSelection")]
    [InlineData("m_buClose_GameOver", "LevelSelection")]
    [InlineData("m_buMenu_GameOver", "Menu")]
    public void GameOverButtons_TurnTheMusicOn_AndOpenTheirScenes(string pButton, string pScene)
    {
        ToBattle(0, 2);
        Lose();
        Click(pButton);
        Assert.Equal(pScene, EngineHost.ActiveScene);
        Assert.False(TheAudioManager.Mu_Instance.isMute());
    }
}
