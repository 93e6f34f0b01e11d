/*
 * Drives battle scenes through the test host and checks what the player sees and pays for during a
 * fight. BattleBase opens the Gameplay scene the way the game does: it goes through the menu, then
 * sets the level and stage, then loads the scene. It then closes the tutorial, starts the waves,
 * steps frames and reads live enemies, coins and towers. BattleTest uses these helpers to check
 * the opening HUD, the wave flow, hearts and kill rewards, building, each tower type, the soldier
 * squad and the tower panel. Every test calls ToBattle first, because the other helpers read the
 * level and player managers that the loaded scene provides.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Battles are opened as ButtonLevel and TheMiniMap do: level and stage set, then the scene.</summary>
public abstract class BattleBase : GameTest
{
    /// <summary>
    /// The level and stage go onto the player manager before the scene opens, because the Gameplay
    /// scene reads them while loading. pLevel counts from zero and pMini from one, so ToBattle(0,
    /// 1) is stage 1-1: its level object is LEVEL_0_1(Clone) and the HUD shows LEVEL: 1 - 1.
    /// </summary>
    protected void ToBattle(int pLevel = 0, int pMini = 1)
    {
        StartToMenu();
        ThePlayerManager.Instance.iLevelCurrent = pLevel;
        ThePlayerManager.Instance.iMiniLevel = pMini;
        TheStringDefine.OpenScene_Gameplay();
        // The short wait lets the scene switch finish before the active scene name is read.
        Host.Wait(0.1f);
        Assert.Equal("Gameplay", EngineHost.ActiveScene);
    }

    /// <summary>Closes the tutorial (on 1-1) and starts the first wave with Space.</summary>
    protected void StartWaves()
    {
        // The tutorial appears only after a delay, so it is looked for 0.6 s after the scene
        // opens.
        Host.Wait(0.6f);
        // Only stage 1-1 shows the tutorial. Its four steps must be clicked in order, because each
        // step hides itself and shows the next.
        if (Shown("Screen_Tutorial")) for (int i = 1; i <= 4; i++) Click("Tutorial_" + i);
        // Space starts wave one. The following wait gives the first enemies time to become active
        // in their pools, which is where Enemies() looks for them.
        Host.Execute("key Space");
        Host.Wait(1.1f);
    }

    /// <summary>Runs frames of 0.1 s (the game's own rates are per second).</summary>
    protected static void Run(float pSeconds)
    {
        // Each step is one fixed 0.1 s frame, so per-second rates add up to predictable totals. A
        // duration is rounded to whole frames by the float loop, so Run(1f) gives about ten
        // frames.
        for (float t = 0; t < pSeconds; t += 0.1f) EngineHost.Frame(0.1f);
    }

    protected static List<EnemyClass> Enemies()
    {
        // Scans every enemy pool of the level and keeps only the active objects. Pooled enemies
        // that died or reached the end are inactive and drop out, so the list is empty before the
        // first wave.
        return TheLevel.Instance.LIST_POOL_EVIL.SelectMany(p => p.ArrayEvil)
                       .Where(go => go.activeInHierarchy).Select(go => go.GetComponent<EnemyClass>()).ToList();
    }

    protected static int Coins { get { return ThePlayerManager.Instance.iMyCoin; } }

    /// <summary>Runs until an enemy is hurt (its health bar's child shrinks) or killed (its coins paid).</summary>
    protected static bool WaitForAHit(float pSeconds)
    {
        // The starting coin total is the baseline. A kill pays coins, so any rise counts as a hit
        // even after the enemy has left Enemies().
        int iCoin = Coins;
        for (float t = 0; t < pSeconds; t += 0.1f)
        {
            Run(0.1f);
            // Child 0 of the health bar is its fill, which starts at an x scale of 1. Any value
            // below 1 means damage landed.
            if (Coins > iCoin || Enemies().Exists(e => e.m_tranBarBlood.GetChild(0).localScale.x < 1f)) return true;
        }
        return false;
    }

    protected GameObject BuildTower(float x, float y, TheTowerConfig.TOWER_TYPE eType)
    {
        // Coordinates are world positions of build spots, for example (0, 0.6) is BuildPos_3. The
        // tap opens the build popup and the button buys the tower. The 2.2 s covers the build bar,
        // after which the finished tower is looked up by its clone name.
        Host.Tap(x, y);
        Click("Build_" + eType);
        Run(2.2f);
        return Host.Find("Tower_" + eType + "(Clone)");
    }
}

/// <summary>
/// Coin and wave values asserted here come from the stage data: stage 1-1 opens with 222 coins and
/// three waves, stage 1-2 with 288 coins and four waves.
/// </summary>
public class BattleTest : BattleBase
{
    [Fact]
    public void BattleStart_ShowsCoinsHeartsWavesLevel_TutorialSteps_SpaceStartsWaveOne()
    {
        ToBattle(0, 1);
        Assert.Equal("LEVEL_0_1(Clone)", TheLevel.Instance.name);
        Assert.Equal("222", TextOf("m_txtCoin"));
        Assert.Equal("20", TextOf("m_txtHeart"));
        Assert.Equal("1/3", TextOf("m_txtWave"));
        Assert.Equal("LEVEL: 1 - 1", TextOf("m_txtLevel"));

        Host.Wait(0.6f);
        Assert.True(Shown("Tutorial_1"));
        Click("Tutorial_1");
        Assert.False(Shown("Tutorial_1"));
        Assert.True(Shown("Tutorial_2"));
        Click("Tutorial_2");
        Click("Tutorial_3");
        Click("Tutorial_4");
        Assert.False(Shown("Screen_Tutorial"));

        // No enemy is active before Space is pressed, so waves never start by themselves.
        Assert.Empty(Enemies());
        Host.Execute("key Space");
        // isPlaying is already true right after the key, before any frame has passed.
        Assert.True(TheGameStatusManager.Instance.isPlaying());
        Assert.Equal("WAVE 1", Host.Find("WaveBoard").GetComponentInChildren<Text>().text);
        Host.Wait(1.1f);
        Assert.NotEmpty(Enemies());
    }

    [Fact]
    public void BattleStart_OtherStage_NoTutorial_PlayButtonStarts()
    {
        // Stage 1-2 (level 0, stage 2) has no tutorial, and the play button starts the waves
        // instead of Space.
        ToBattle(1, 2);
        Assert.Equal("288", TextOf("m_txtCoin"));
        Assert.Equal("1/4", TextOf("m_txtWave"));
        Host.Wait(0.6f);
        Assert.False(Shown("Screen_Tutorial"));
        Click("m_buPlaying");
        Host.Wait(1.1f);
        Assert.NotEmpty(Enemies());
    }

    [Fact]
    public void Waves_EnemiesWalk_TheEndCostsHearts_KillsPay_ClearedWavesGoOn_TheBossCostsFive()
    {
        ToBattle(0, 1);
        StartWaves();
        // The enemy with the smallest move delay leaves first, so one second later it must have
        // left its spawn point.
        EnemyClass first = Enemies().OrderBy(e => e.m_fTimeDelayToMove).First();
        Vector3 vStart = first.transform.position;
        Run(1f);
        Assert.NotEqual(vStart, first.transform.position);

        // Every enemy of the first wave walks to the end: one heart each.
        int iCount = Enemies().Count;
        // Runs frames until the wave label leaves 1/3, stopping after 900 frames (90 s) at most.
        // Each enemy of wave 1 that reaches the end costs one heart, so 20 minus the counted
        // enemies remain.
        for (int i = 0; i < 900 && TextOf("m_txtWave") == "1/3"; i++) Run(0.1f);
        Assert.Equal(20 - iCount, ThePlayerManager.Instance.iHeart);
        Assert.Equal((20 - iCount).ToString(), TextOf("m_txtHeart"));
        Assert.Equal("2/3", TextOf("m_txtWave"));
        Assert.Equal("WAVE 2", Host.Find("WaveBoard").GetComponentInChildren<Text>().text);

        // Kills pay their coins and clear the wave.
        Run(1.1f);
        // A large negative HitBullet value removes all health in one call. Each kill pays
        // GIFT_COIN_WHEN_KILLED_ENEMY at once, so the total is checked without running frames, and
        // clearing wave 2 moves the label to 3/3 straight away.
        int iCoin = Coins;
        List<EnemyClass> list = Enemies();
        foreach (EnemyClass e in list) e.HitBullet(-10000);
        Assert.Equal(iCoin + list.Count * GameConfig.GIFT_COIN_WHEN_KILLED_ENEMY, Coins);
        Assert.Equal("3/3", TextOf("m_txtWave"));
        Assert.Equal("LAST WAVE", Host.Find("WaveBoard").GetComponentInChildren<Text>().text);

        // In the last wave only the boss walks to the end.
        Run(1.1f);
        // Single fails unless the last wave holds exactly one boss.
        EnemyClass boss = Enemies().Single(e => e.m_bIsBoss);
        foreach (EnemyClass e in Enemies()) if (!e.m_bIsBoss) e.HitBullet(-10000);
        int iHeart = ThePlayerManager.Instance.iHeart;
        // The 120 s give the boss time to reach the end, where it is disabled and costs five
        // hearts rather than one.
        Run(120f);
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(iHeart - 5, ThePlayerManager.Instance.iHeart);
    }

    [Fact]
    public void Waves_TwoMiniWavesOfOneTypeBothCome_PooledEnemiesStartAgainFromThePrefab()
    {
        // Stage 1-3 has five waves. Wave 1 is replaced after the scene loads but before Space, so
        // the seven enemies counted come from mini-waves of 4 and 3.
        ToBattle(0, 3);
        ThePlayerManager.Instance.eDifficuts = ThePlayerManager.DIFFICUTS.EASY;
        TheLevel.MINI_WAVE[] arrMini = { new TheLevel.MINI_WAVE { iNumber = 4 }, new TheLevel.MINI_WAVE { iNumber = 3 } };
        TheLevel.Instance.LIST_WAVE[0] = new TheLevel.WAVE_CONFIG { Name = "Wave 1", LIST_MINI_WAVE = arrMini };
        StartWaves();
        Assert.Equal(7, Enemies().Count);

        // The four waves before the boss's use the same pooled enemies again.
        for (int w = 0; w < 4; w++)
        {
            Assert.Equal((w + 1) + "/5", TextOf("m_txtWave"));
            foreach (EnemyClass e in Enemies())
            {
                // Enemies named Evil_1(Clone) come from the first in-game evil config, all others
                // from the second. The prefab's values are the base that a reused pooled enemy
                // must start from.
                EnemyClass prefab = TheEvilConfigManager.Instance.LIST_EVIL_IN_GAME[e.name == "Evil_1(Clone)" ? 0 : 1].ePrefab.GetComponent<EnemyClass>();
                // Maximum health grows by UNIT_MINI_LEVEL_BLOOD for each wave index. At index 2,
                // for example, it is the prefab health plus twice that unit, counted from the
                // prefab value and not from the enemy's last value.
                Assert.Equal(prefab.m_iMaxBlood + GameConfig.UNIT_MINI_LEVEL_BLOOD * w, e.m_iMaxBlood);
                // Speed is drawn between 70% and 120% of the prefab speed.
                Assert.InRange(e.m_fSpeed, prefab.m_fSpeed * 0.7f, prefab.m_fSpeed * 1.2f);
                e.HitBullet(-10000);
            }
            // The pause lets the next wave spawn before its label is read.
            Run(1.1f);
        }
    }

    [Fact]
    public void Build_SpotOpensThePopup_BuyingTakesCoins_BarThenTower()
    {
        ToBattle(0, 2);
        // A tap far from any build spot must not throw, which the printed log is checked for.
        Host.Tap(20f, 20f);
        Assert.DoesNotContain("Exception", Printed());
        // Tapping BuildPos_3 at (0, 0.6) lights the spot and opens the left build popup, where the
        // Bow button shows its price of 70.
        Host.Tap(0f, 0.6f);
        Host.Wait(0.1f);
        GameObject spot = Host.Find("BuildPos_3");
        Assert.Equal("BuildPos_On", spot.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("PopUp_BuildingPlayer_Left"));
        Assert.Equal("70", Host.Find("Build_Bow").GetComponentInChildren<Text>().text);

        // Buying takes 70 from the 288 that stage 1-2 starts with. The HUD updates in the same
        // call, and a build bar replaces the hidden spot.
        Click("Build_Bow");
        Assert.Equal(Coins.ToString(), TextOf("m_txtCoin"));
        Assert.Equal(288 - 70, Coins);
        Assert.False(Shown("PopUp_BuildingPlayer_Left"));
        Assert.False(Shown("BuildPos_3"));
        // Child 0 of the build bar is its fill, which shrinks over the build time: below 0.6 after
        // 1 s, and gone after about 2.2 s, when the tower stands on the spot under
        // SPACE_CONTAINER.
        GameObject bar = Host.Find("Pre_BuildingTower(Clone)").transform.GetChild(0).gameObject;
        Run(1f);
        Assert.True(bar.transform.localScale.x < 0.6f);
        Run(1.2f);
        Assert.False(Shown("Pre_BuildingTower(Clone)"));
        GameObject tower = Host.Find("Tower_Bow(Clone)");
        // The positions are compared as Vector2, so the z coordinate is ignored.
        Assert.True(new Vector2(0f, 0.6f) == (Vector2)tower.transform.position);
        Assert.Same(Host.Find("SPACE_CONTAINER").transform, tower.transform.parent);
    }

    [Fact]
    public void Build_TooFewCoins_NoteThenCoinShop()
    {
        ToBattle(0, 2);
        // With 50 coins the fire tower cannot be bought. No coins are taken, the note holds the
        // game out of play, and its OK button leads to the coin shop.
        ThePlayerManager.Instance.iMyCoin = 50;
        Host.Tap(3f, 0.6f);
        Click("Build_Fire");
        Assert.Equal(50, Coins);
        Assert.Equal("Not enought coin! Get coins now?", TextOf("m_txtContent_Note"));
        Assert.False(TheGameStatusManager.Instance.isPlaying());
        Click("m_buOk_Note");
        Assert.True(Shown("Screen_ShopCoin"));
    }

    [Theory]
    [InlineData(TheTowerConfig.TOWER_TYPE.Bow)]
    [InlineData(TheTowerConfig.TOWER_TYPE.Magic)]
    [InlineData(TheTowerConfig.TOWER_TYPE.Store)]
    [InlineData(TheTowerConfig.TOWER_TYPE.Fire)]
    public void Towers_ShootWhatEntersTheSensor_AndTakeHealth(TheTowerConfig.TOWER_TYPE eType)
    {
        // Each tower type is built on BuildPos_3 before the waves start. Within 20 s an enemy must
        // be hurt, and within 20 s more at least one kill must have paid.
        ToBattle(0, 2);
        BuildTower(0f, 0.6f, eType);
        StartWaves();
        int iCoin = Coins;
        Assert.True(WaitForAHit(20f));
        Run(20f);
        Assert.True(Coins >= iCoin + GameConfig.GIFT_COIN_WHEN_KILLED_ENEMY);
    }

    [Fact]
    public void CoinTower_PaysByItselfAgainAndAgain()
    {
        ToBattle(0, 2);
        // The coin tower stands at (3, -3). Over 14 s it must pay at least 2 × 5 coins by itself,
        // and the HUD must show the same total.
        BuildTower(3f, -3f, TheTowerConfig.TOWER_TYPE.Coin);
        StartWaves();
        int iCoin = Coins;
        Run(14f);
        Assert.True(Coins >= iCoin + 2 * 5);
        Assert.Equal(Coins.ToString(), TextOf("m_txtCoin"));
    }

    [Fact]
    public void SoldierTower_SquadHoldsAndFights_FallsWhenSpent_ReturnsFourSecondsLater()
    {
        ToBattle(0, 2);
        GameObject tower = BuildTower(-5f, -0.8f, TheTowerConfig.TOWER_TYPE.Soldier);
        // The squad comes from the tower's TheTowerMainCode. The first soldier's start position is
        // kept so that its movement can be proven.
        TheSoldier[] arrSoldier = tower.GetComponent<TheTowerMainCode>().m_arrSoldier;
        Vector3 vHome = arrSoldier[0].transform.position;
        StartWaves();
        bool bHeld = false;
        // Runs until the first soldier falls, for at most 300 frames, and records whether any
        // enemy was ever in the Attacking state, which shows the squad held it.
        for (int i = 0; i < 300 && arrSoldier[0].gameObject.activeSelf; i++)
        {
            Run(0.1f);
            bHeld |= Enemies().Exists(e => e.m_eAction == EnemyClass.ACTION.Attacking);
        }
        Assert.True(bHeld);
        Assert.NotEqual(vHome, arrSoldier[0].transform.position);
        Assert.All(arrSoldier, s => Assert.False(s.gameObject.activeSelf));
        // About 4 s later the whole squad is back at full health, and no ResetBloodTowerSoldier
        // call may still be pending.
        Run(4.2f);
        Assert.All(arrSoldier, s => Assert.True(s.gameObject.activeSelf));
        Assert.Equal(1f, arrSoldier[0].m_tranBarBlood.localScale.x);
        Assert.False(tower.GetComponent<TheTowerMainCode>().IsInvoking("ResetBloodTowerSoldier"));
    }

    [Fact]
    public void TowerPanel_ShowsTheTower_UpgradeToLevelSeven_ThenSell()
    {
        ToBattle(0, 3);
        GameObject tower = BuildTower(0f, 0.6f, TheTowerConfig.TOWER_TYPE.Bow);
        TheTowerMainCode t = tower.GetComponent<TheTowerMainCode>();
        // Coins are raised to 1000 so every upgrade can be paid. The extra run finishes the build
        // before the tower is tapped to open its panel.
        ThePlayerManager.Instance.iMyCoin = 1000;
        Run(1.2f);
        Host.Tap(0f, 0.6f);
        Assert.True(Shown("PopUp_Properties_Left"));
        Assert.Equal("BOW TOWER", TextOf("m_txtTowerName"));
        Assert.Equal("The bow tower guards the road.", TextOf("m_txtTowerContent"));
        // Children 2 and 3 of the info panel hold two tower stats. At level 1 the Bow shows 6 and
        // 1s, and after one upgrade the first of them becomes 9.
        Assert.Equal("6", Host.Find("m_objTowerInfo").transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("1s", Host.Find("m_objTowerInfo").transform.GetChild(3).GetComponent<Text>().text);
        Assert.Equal("35", Host.Find("Tower_Sell").GetComponentInChildren<Text>().text);
        Assert.Equal("45", Host.Find("Tower_Upgrade").GetComponentInChildren<Text>().text);

        Click("Tower_Upgrade");
        Assert.Equal(TheTowerConfig.TOWER_LEVEL.Level_2, t.m_eTowerLevel);
        Assert.Equal(1000 - 45, Coins);
        Assert.Equal("TowerLevel_2", t.m_spriteLevel.sprite.name);
        Assert.Equal("9", Host.Find("m_objTowerInfo").transform.GetChild(2).GetComponent<Text>().text);
        // Five more upgrades go from Level_2 to Level_7, the top level. After that a further click
        // costs nothing and the button turns grey.
        for (int i = 0; i < 5; i++) Click("Tower_Upgrade");
        Assert.Equal(TheTowerConfig.TOWER_LEVEL.Level_7, t.m_eTowerLevel);
        int iCoin = Coins;
        Click("Tower_Upgrade");
        Assert.Equal(iCoin, Coins);
        Assert.Equal(Color.gray, Host.Find("Tower_Upgrade").GetComponent<Image>().color);

        // Selling pays the 35 shown at level 1 and hides both the tower and the panel. A frame
        // later a new BuildPos clone stands at the same place.
        Click("Tower_Sell");
        Assert.Equal(iCoin + 35, Coins);
        Assert.False(tower.activeSelf);
        Assert.False(Shown("PopUp_Properties_Left"));
        Host.Wait(0.1f);
        Assert.True(new Vector2(0f, 0.6f) == (Vector2)Host.Find("BuildPos(Clone)").transform.position);
    }
}
