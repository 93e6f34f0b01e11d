/*
 * Checks the battle-side features: the skill buttons and their charge counts, calling heroes, and
 * the coin and skill shops opened during a fight. BattleBase supplies the battle entry point
 * ToBattle, StartWaves and Run for advancing game time, and WaitForAHit. Each skill button's child
 * 4 holds its count text, and child 2 holds a cover image whose fill shows the remaining delay.
 * Charges come from ThePlayerManager. A spent charge is checked in the manager, on the button and
 * in the save file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTest : BattleBase
{
    /// <summary>
    /// Reads the fill of the cover image in child 2, which shows how much of the skill's delay is
    /// left.
    /// </summary>
    private static float CoverOf(string pSkill) { return Host.Find(pSkill).transform.GetChild(2).GetComponent<Image>().fillAmount; }

    [Fact]
    public void Skills_ShowCounts_WaitTheirDelay_FreezeSlowsForTenSeconds()
    {
        ToBattle(0, 2);
        Assert.Equal("2", Host.Find("Skill_Freeze").transform.GetChild(4).GetComponent<Text>().text);
        StartWaves();
        // This click comes before the delay has passed, so the count stays at 2. Ten seconds later
        // the cover is about half full. The next click, after 20 seconds, is the one that spends a
        // charge.
        Click("Skill_Freeze");
        Assert.Equal(2, ThePlayerManager.Instance.iNumSkillFreeze);
        Run(10f);
        Assert.InRange(CoverOf("Skill_Freeze"), 0.4f, 0.55f);
        Run(10f);

        Click("Skill_Freeze");
        Assert.Equal(1, ThePlayerManager.Instance.iNumSkillFreeze);
        Assert.Equal("1", Host.Find("Skill_Freeze").transform.GetChild(4).GetComponent<Text>().text);
        // While the freeze is active, the slow factor is 0.3. It returns to 1 after ten seconds,
        // and the 10.2 second run leaves a small margin past that.
        Assert.Equal(0.3f, TheSupportManager.CO_FREEZE);
        Assert.True(Shown("m_imaFreezeSkill"));
        Assert.Contains("<NUM_FREEZE>1</NUM_FREEZE>", File.ReadAllText(TheStringDefine.LINK_STOGE_DATA));
        Run(10.2f);
        Assert.Equal(1f, TheSupportManager.CO_FREEZE);
        Assert.False(Shown("m_imaFreezeSkill"));

        // A replay within the ten seconds starts at full speed.
        Run(10f);
        Click("Skill_Freeze");
        Assert.Equal(0.3f, TheSupportManager.CO_FREEZE);
        Click("m_buPause");
        // Replaying resets the slow factor at once, even though the freeze was cast only moments
        // before.
        Click("m_buReplay_Pause");
        Host.Wait(0.1f);
        Assert.Equal(1f, TheSupportManager.CO_FREEZE);
    }

    [Theory]
    [InlineData("Skill_Boom", "EffBoom")]
    [InlineData("Skill_Thunder", "EffThunder")]
    public void BoomAndThunder_SpendACharge_ThenTheTapPlacesTheEffect(string pSkill, string pEffect)
    {
        ToBattle(0, 2);
        StartWaves();
        Run(20f);
        // Clicking spends a charge (2 to 1) and asks for a target. The tap then places the effect
        // at the tapped world point and clears the skill selection.
        Click(pSkill);
        Assert.Equal("1", Host.Find(pSkill).transform.GetChild(4).GetComponent<Text>().text);
        Assert.True(Shown("m_txtSelectTarget"));
        Host.Tap(2f, 2f);
        Assert.True(new Vector2(2f, 2f) == (Vector2)Host.Find(pEffect).transform.position);
        Assert.False(Shown("m_txtSelectTarget"));
        Assert.Equal(TheSupportManager.SKILL.NoThing, TheSupportManager.Instance.m_eSkill);
    }

    [Fact]
    public void Upgrade_SpendsACharge_AndShowsItsEffect()
    {
        ToBattle(0, 2);
        StartWaves();
        Run(30f);
        Click("Skill_Upgrade");
        Assert.Equal(1, ThePlayerManager.Instance.iNumSkillUpgrade);
        Assert.True(Shown("EffUpGrade"));
    }

    [Fact]
    public void NoChargeLeft_ShowsPlus_AndOpensTheSkillShop()
    {
        StartToMenu();
        ThePlayerManager.Instance.iNumSkillBoom = 0;
        TheStringDefine.OpenScene_Gameplay();
        Host.Wait(0.1f);
        Assert.Equal("+", Host.Find("Skill_Boom").transform.GetChild(4).GetComponent<Text>().text);
        Click("Skill_Boom");
        Assert.True(Shown("Screen_ShopSub"));
    }
}

public class HeroTest : BattleBase
{
    /// <summary>
    /// Reads the cover fill of a hero's call button, which is named Call_ followed by the enum
    /// name.
    /// </summary>
    private static float CoverOf(TheHeroManager.HERO e) { return Host.Find("Call_" + e).transform.GetChild(2).GetComponent<Image>().fillAmount; }

    [Theory]
    [InlineData(TheHeroManager.HERO.Hero_Magic)]
    [InlineData(TheHeroManager.HERO.Hero_GunMan)]
    public void Hero_CalledOnThePath_FightsByItsAnimation_LeavesAfterItsLifetime(TheHeroManager.HERO eHero)
    {
        ToBattle(0, 2);
        StartWaves();
        Click("m_buCallShell");
        Assert.True(Shown("GROUP_SHELL"));
        Click("Call_" + eHero);
        Assert.True(Shown("m_txtSelectTarget"));
        // The cover is full once a hero is chosen. After the hero's lifetime it has drained to 0
        // within two decimals, and the hero can be called again.
        Assert.Equal(1f, CoverOf(eHero));
        // This point lies on the path, so the hero spawns exactly there.
        Host.Tap(4f, -1.2f);
        GameObject hero = Host.Find(eHero + "(Clone)");
        Assert.True(new Vector2(4f, -1.2f) == (Vector2)hero.transform.position);
        Assert.False(Shown("m_txtSelectTarget"));

        Assert.True(WaitForAHit(19f));
        Run(20f);
        // Unity objects that have been destroyed compare as false, so this shows the hero has
        // left.
        Assert.False(hero);
        Assert.Equal(0f, CoverOf(eHero), 2);
        Click("Call_" + eHero);
        Assert.Equal(TheSupportManager.SKILL.CallHero, TheSupportManager.Instance.m_eSkill);
    }

    [Fact]
    public void LockedHero_IsRefused_WrongPlaceShowsTheAlarm()
    {
        ToBattle(0, 2);
        StartWaves();
        Click("m_buCallShell");
        // A locked hero cannot be selected, so no target prompt appears.
        Click("Call_Hero_Arrow");
        Assert.Equal(TheSupportManager.SKILL.NoThing, TheSupportManager.Instance.m_eSkill);
        Assert.False(Shown("m_txtSelectTarget"));

        Click("Call_Hero_Magic");
        // A tap off the path shows the alarm at the tapped point. The call-hero skill stays
        // selected, so the player can tap again.
        Host.Tap(4f, 3.5f);
        Assert.True(Shown("AlarmWrongPosForHero"));
        Assert.True(new Vector2(4f, 3.5f) == (Vector2)Host.Find("AlarmWrongPosForHero").transform.position);
        Assert.Equal(TheSupportManager.SKILL.CallHero, TheSupportManager.Instance.m_eSkill);

        Click("m_buCallShell");
        Assert.False(Shown("GROUP_SHELL"));
    }
}

public class BattleShopTest : BattleBase
{
    [Fact]
    public void CoinShop_MovesGemsIntoCoins_TooFewGemsLeadToTheGemShop()
    {
        ToBattle(0, 2);
        Click("m_buBuyCoin");
        Assert.Equal("100 Coins", Host.Find("Coins_1").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("10", Host.Find("Coins_1_Buy").GetComponentInChildren<Text>().text);
        // Coins_1 costs 10 gems and gives 100 coins: gems go 100 to 90, and coins go 288 to 388.
        Click("Coins_1_Buy");
        Assert.Equal(90, ThePlayerManager.Instance.iMyGem);
        Assert.Equal(388, Coins);
        Assert.Equal("388", TextOf("m_txtCoin"));
        Assert.Equal("90", TextOf("m_txtGem"));

        // With 90 gems left, Coins_4 cannot be bought. Coins stay at 388, and the note's OK button
        // opens the gem shop.
        Click("Coins_4_Buy");
        Assert.Equal(388, Coins);
        Assert.Equal("Not enought gem! Get gems now?", TextOf("m_txtContent_Note"));
        Click("m_buOk_Note");
        Assert.True(Shown("Screen_BuyCoin"));
    }

    [Fact]
    public void SkillShop_SellsCharges_TheBattleCountsFollow_TooFewGemsOpenTheGemShop()
    {
        StartToMenu();
        ThePlayerManager.Instance.iNumSkillFreeze = 0;
        TheStringDefine.OpenScene_Gameplay();
        Host.Wait(0.1f);
        // With no freeze charges left, clicking the skill opens the skill shop. Buying one costs
        // 20 gems (100 to 80) and updates the count in both the shop row and the battle button.
        Click("Skill_Freeze");
        Assert.Equal("20", Host.Find("Buy_Freeze").GetComponentInChildren<Text>().text);
        Assert.Equal("0", Host.Find("Track_Freeze").transform.GetChild(4).GetChild(0).GetComponent<Text>().text);
        Click("Buy_Freeze");
        Assert.Equal(80, ThePlayerManager.Instance.iMyGem);
        Assert.Equal(1, ThePlayerManager.Instance.iNumSkillFreeze);
        Assert.Equal("1", Host.Find("Track_Freeze").transform.GetChild(4).GetChild(0).GetComponent<Text>().text);
        Click("ShopSkill_Close");
        Assert.Equal("1", Host.Find("Skill_Freeze").transform.GetChild(4).GetComponent<Text>().text);

        ThePlayerManager.Instance.iMyGem = 5;
        Click("m_buPause");
        Click("m_buClose_Pause");
        // The shop is opened directly here, after the pause menu was opened and closed. At 5 gems
        // the thunder purchase fails: the count stays at 2 and the gem shop opens.
        ThePopUpManager.Instance.Show_PopUp_ShopSkill();
        Host.Wait(0.1f);
        Click("Buy_Thunder");
        Assert.Equal(2, ThePlayerManager.Instance.iNumSkillThunder);
        Assert.True(Shown("Screen_BuyCoin"));
    }
}
