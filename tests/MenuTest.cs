/*
 * Checks the main menu and its panels: the link buttons, the promotion button, sign-in, the music
 * and sound settings, the data reset in the About panel and the rating popup. Each link button
 * prints an OPEN URL line that Printed() returns, so a missing line means nothing was opened.
 * StartToMenu is called again partway through some tests to restart the game, showing which values
 * survive a restart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTest : GameTest
{
    [Fact]
    public void MenuLinks_OpenTheirAddresses_FacebookOnlyClicks()
    {
        StartToMenu();
        Printed();
        // Four buttons each print one address. The fifth button, clicked last, only registers the
        // click and prints no URL.
        Click("m_buLike");
        Click("m_buHome");
        Click("m_buEmail");
        Click("m_buPromotion");
        string s = Printed();
        Assert.Contains("OPEN URL: " + TheStringDefine.LINK_LIKE_GAME, s);
        Assert.Contains("OPEN URL: " + TheStringDefine.LINK_HOME, s);
        Assert.Contains("OPEN URL: mailto:support@studio.example?subject=[Example Defence] :", s);
        Assert.Contains("OPEN URL: https://play.google.com/store/apps/details?id=com.example.castle", s);

        Click("m_buFacebook");
        Assert.DoesNotContain("OPEN URL", Printed());
    }

    [Fact]
    public void Promotion_WithoutAnAppToShow_IsTransparentAndOpensNothing()
    {
        StartToMenu();
        // With the promotion list emptied and the menu reloaded, the button becomes fully
        // transparent (white times 0) and a click opens nothing.
        ThePromotionCross.Instance.LIST_APP_PROMOTION.Clear();
        EngineHost.LoadScene(TheStringDefine.SCENE_MENU);
        Host.Wait(0.1f);
        Assert.Equal(Color.white * 0, Host.Find("m_buPromotion").GetComponent<Image>().color);
        Printed();
        Click("m_buPromotion");
        Assert.DoesNotContain("OPEN URL", Printed());
    }

    [Fact]
    public void SignIn_ShowsTheGreeting_HidesTheButton_AndStaysSoBackInTheMenu()
    {
        StartToMenu();
        // The greeting uses the machine's user name and stays after a round trip to level
        // selection.
        Click("m_buSignIn");
        Assert.Equal(" Welcome " + Environment.UserName + ".", TextOf("m_txtUserName"));
        Assert.False(Shown("m_buSignIn"));

        Click("m_buPlay");
        Host.Wait(0.1f);
        Click("m_buBack");
        Host.Wait(0.1f);
        Assert.Equal("Menu", EngineHost.ActiveScene);
        Assert.Equal(" Welcome " + Environment.UserName + ".", TextOf("m_txtUserName"));
        Assert.False(Shown("m_buSignIn"));
    }

    [Fact]
    public void Settings_MusicAndSoundToggle_AreSavedAndRestoredAtTheNextStart()
    {
        StartToMenu();
        Click("m_buSetting");
        // Music off greys the button and mutes the music source. Two sound clicks bring sound back
        // to on with a white button.
        Click("m_buMusic_Setting");
        Assert.Equal("Music off", TextOf("m_txtMusic_Setting"));
        Assert.Equal(Color.gray, Host.Find("m_buMusic_Setting").GetComponent<Image>().color);
        Assert.True(TheAudioManager.Mu_Instance.GetComponent<AudioSource>().mute);
        Assert.Equal("Sound on", TextOf("m_txtSound_Setting"));
        Click("m_buSound_Setting");
        Click("m_buSound_Setting");
        Assert.Equal("Sound on", TextOf("m_txtSound_Setting"));
        Assert.Equal(Color.white, Host.Find("m_buSound_Setting").GetComponent<Image>().color);
        Click("m_buClose_Setting");

        // After the restart both states are restored from the save.
        StartToMenu();
        Assert.True(TheAudioManager.Mu_Instance.isMute());
        Assert.False(TheAudioManager.So_Instance.isMute());
        Click("m_buSetting");
        Assert.Equal("Music off", TextOf("m_txtMusic_Setting"));
        Assert.Equal("Sound on", TextOf("m_txtSound_Setting"));
    }

    [Fact]
    public void About_ResetGame_AfterTheNote_StartsOverWithTheStartingValues()
    {
        StartToMenu();
        // Values that differ from a new game are set and saved, including LOCK_TICK, which hides
        // the rating prompt, so the reset can be seen to clear them.
        ThePlayerManager.Instance.iMyGem = 555;
        ThePlayerManager.Instance.iNumSkillFreeze = 9;
        ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1.Add(3);
        PlayerPrefs.SetString(ThePlayerSavingData.LOCK_TICK, "yes");
        ThePlayerSavingData.Instance.SAVE_DATA();

        // Through the settings panel, which saves again as the reset closes it.
        Click("m_buSetting");
        Click("m_buAbout_Setting");
        Assert.Equal("support@studio.example", TextOf("m_txtEmail_About"));
        Assert.Equal("Game by Example Author", TextOf("m_txtGameBy_About"));
        Click("m_buResetGame_About");
        Assert.Equal("You will lost all data! Are you sure?", TextOf("m_txtContent_Note"));
        // Confirming goes through the Loading scene, which returns to the menu within about 4 s
        // with starting values: 100 gems, 2 freeze skills, no stars, rating allowed again and no
        // popup open.
        Click("m_buOk_Note");
        Assert.Equal("Loading", EngineHost.ActiveScene);
        Host.Wait(4f);

        Assert.Equal("Menu", EngineHost.ActiveScene);
        Assert.Equal(100, ThePlayerManager.Instance.iMyGem);
        Assert.Equal(2, ThePlayerManager.Instance.iNumSkillFreeze);
        Assert.Empty(ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1);
        Assert.False(ThePlayerSavingData.Instance.bNeverShowRating());
        Assert.False(ThePopUpManager.Instance.ShowingPopup());

        // The video's reward is paid once, not once more for each manager made since the start.
        Click("m_buPlay");
        Click("m_buFreeGem");
        // 100 starting gems plus one reward of 10 gives 110.
        Assert.Equal(110, ThePlayerManager.Instance.iMyGem);
    }

    [Fact]
    public void About_NoteClosed_KeepsTheData()
    {
        StartToMenu();
        ThePlayerManager.Instance.iMyGem = 555;
        // m_buCredits opens the same About panel. Closing the note keeps the 555 gems and stays in
        // the menu.
        Click("m_buCredits");
        Click("m_buResetGame_About");
        Click("m_buClose_Note");
        Host.Wait(1f);
        Assert.Equal("Menu", EngineHost.ActiveScene);
        Assert.Equal(555, ThePlayerManager.Instance.iMyGem);
    }

    [Fact]
    public void Rating_StarsGrey_NeverIsKept_RateOpensTheStore()
    {
        StartToMenu();
        // The popup is opened directly through the popup manager. After star 3 is clicked, stars 1
        // and 2 are grey and 3 to 5 are white.
        ThePopUpManager.Instance.Show_Rating();
        Host.Wait(0.1f);
        Click("Rating_Star_3");
        List<Color> listColor = new List<Color>();
        for (int i = 1; i <= 5; i++) listColor.Add(Host.Find("Rating_Star_" + i).GetComponent<Image>().color);
        Assert.Equal(new[] { Color.gray, Color.gray, Color.white, Color.white, Color.white }, listColor);
        Printed();
        // Rate opens the store link but does not set the never-show flag. Only m_buNeverSee_Rating
        // sets it, closing the popup, and the flag survives a restart.
        Click("m_buRating_Rating");
        Assert.Contains("OPEN URL: " + TheStringDefine.LINK_LIKE_GAME, Printed());
        Assert.False(ThePlayerSavingData.Instance.bNeverShowRating());
        Click("m_buNeverSee_Rating");
        Assert.False(Shown("Screen_Rating"));
        Assert.True(ThePlayerSavingData.Instance.bNeverShowRating());

        StartToMenu();
        Assert.True(ThePlayerSavingData.Instance.bNeverShowRating());
        // Even with the flag set, the popup can still be opened directly and closed with its close
        // button.
        ThePopUpManager.Instance.Show_Rating();
        Host.Wait(0.1f);
        Click("m_buClose_Rating");
        Assert.False(Shown("Screen_Rating"));
    }
}
