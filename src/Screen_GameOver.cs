/*
 * Runs the defeat popup. Each time it is shown, it plays the lose sound, mutes music, applies the
 * difficulty adjustment, counts the loss, saves, shows an interstitial ad and sends an analytics
 * event. Its four buttons turn music back on and load another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_GameOver : MonoBehaviour {

    public Button m_buReplay;
    public Button m_buMaps;
    public Button m_buClose;
    public Button m_buMenu;

    void Start()
    {
        ListenButton();
    }

    #region private func

    void ListenButton()
    {
        m_buReplay.onClick.AddListener(() => { SetFunctionButton(m_buReplay); });
        m_buMaps.onClick.AddListener(() => { SetFunctionButton(m_buMaps); });
        m_buClose.onClick.AddListener(() => { SetFunctionButton(m_buClose); });
        m_buMenu.onClick.AddListener(() => { SetFunctionButton(m_buMenu); });
    }

    /// <summary>
    /// Replay and Maps play the click sound, while Close and Menu play the back sound. Every branch
    /// turns music on before leaving, undoing the mute done in OnEnable.
    /// </summary>
    void SetFunctionButton(Button pButton)
    {
        if (pButton == m_buReplay)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheAudioManager.Mu_Instance.TurnOn();
            TheStringDefine.OpenScene_Gameplay();
        }
        else if (pButton == m_buMaps)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheAudioManager.Mu_Instance.TurnOn();
            TheStringDefine.OpenScene_LevelSelection();
        }
        else if (pButton == m_buClose)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            TheAudioManager.Mu_Instance.TurnOn();
            TheStringDefine.OpenScene_LevelSelection();
        }
        else if (pButton == m_buMenu)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            TheAudioManager.Mu_Instance.TurnOn();
            TheStringDefine.OpenScene_Menu();
        }
    }
    #endregion

    void OnEnable()
    {
        TheAudioManager.So_Instance.Sound_Lose();
        TheAudioManager.Mu_Instance.TurnOff();

        // This runs on every enable, so each showing lowers iPercentDifficut again by iHeSoDeHon
        // and raises the loss counter by one.
        ThePlayerManager.Instance.iPercentDifficut -= ThePlayerManager.Instance.iHeSoDeHon;
        ThePlayerManager.Instance.m_iNumOfLoser++;

        if (TheGameStatusManager.Instance)
        {
            TheGameStatusManager.Instance.ShowPopUpState();

        }

        if (ThePlayerSavingData.Instance)
        {
            ThePlayerSavingData.Instance.SAVE_DATA();
        }

        TheAdmobManager.Instance.ShowInterstitial();

        #region Google Analytic
        //GA_LEVEL_STATUS_LOSE
        string pLevel = "Level: " + ThePlayerManager.Instance.iLevelCurrent + "-" + ThePlayerManager.Instance.iMiniLevel;
        // With iLevelCurrent 3, iMiniLevel 1 and 40 gems, the event text is "Level: 3-1| Gems:
        // 40".
        string pGems = "| Gems: " + ThePlayerManager.Instance.iMyGem;
        GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.EVENT_2, pLevel + pGems);
        #endregion
    }
    void OnDisable()
    {
        // Pairs with ShowPopUpState in OnEnable.
        if (TheGameStatusManager.Instance)
        {
            TheGameStatusManager.Instance.HidePopUpState();
        }
    }
}
