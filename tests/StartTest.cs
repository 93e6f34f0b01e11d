/*
 * Follows one cold start with the game data in m_strData, through the timed scene chain from logo
 * to loading screen to menu. The test checks that the loading bar grows between samples. It also
 * checks that the menu start prints the ad and promotion lines. Once at the menu, every manager
 * singleton must exist and the player must have the default 100 gems.
 */
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void Start_LogoThenLoadingBarThenMenuWithManagers()
    {
        Host.Boot(m_strData);
        Assert.Equal("Slash", EngineHost.ActiveScene);
        // The logo scene hands over to the loading scene after this wait. The bar's fill is
        // sampled twice one second apart to show it grows.
        Host.Wait(2.5f);
        Assert.Equal("Loading", EngineHost.ActiveScene);
        float fFill = Host.Find("m_imaBar").GetComponent<UnityEngine.UI.Image>().fillAmount;
        Host.Wait(1f);
        Assert.True(Host.Find("m_imaBar").GetComponent<UnityEngine.UI.Image>().fillAmount > fFill);
        Host.Wait(3f);

        Assert.Equal("Menu", EngineHost.ActiveScene);
        Assert.Equal("Example Defence", TextOf("m_txtNameGame"));
        string s = Printed();
        Assert.Contains("ADS: interstitial", s);
        Assert.Contains("PROMOTION: ", s);
        // Unity objects convert to bool, so each term fails if that manager singleton was never
        // created.
        Assert.True(ThePlayerManager.Instance && TheTowerConfig.Instance && TheHeroManager.Instance && TheEvilConfigManager.Instance);
        Assert.True(TheGameDataManager.Instance && ThePlayerSavingData.Instance && ThePopUpManager.Instance && TheIAPManager.Instance);
        Assert.True(TheAudioManager.So_Instance && TheAudioManager.Mu_Instance && TheAdmobManager.Instance && ThePromotionCross.Instance);
        Assert.Equal(100, ThePlayerManager.Instance.iMyGem);
    }
}
