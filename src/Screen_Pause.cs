/*
 * Pause popup for gameplay. Showing it calls Main_GamePlay's PauseOrReSumeGame and shows a banner
 * ad; hiding it makes the same call again and hides the banner. Its buttons resume play, go to the
 * menu or level selection, replay the level, or open settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Pause : MonoBehaviour
{
    public Button m_buClose;
    public Button m_buMenu;
    public Button m_buLevelSelection;
    public Button m_buReplay;
    public Button m_buOption;

    void Start()
    {
        ListenButton();
    }

    #region private func
    void ListenButton()
    {
        m_buClose.onClick.AddListener(() => { SetFunctionButton(m_buClose); });
        m_buMenu.onClick.AddListener(() => { SetFunctionButton(m_buMenu); });
        m_buLevelSelection.onClick.AddListener(() => { SetFunctionButton(m_buLevelSelection); });
        m_buReplay.onClick.AddListener(() => { SetFunctionButton(m_buReplay); });
        m_buOption.onClick.AddListener(() => { SetFunctionButton(m_buOption); });
    }

    void SetFunctionButton(Button pButton)
    {
        if (pButton == m_buClose)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            // SetPlaying runs before the popup is deactivated, so the PauseOrReSumeGame call in
            // OnDisable comes after the status change.
            TheGameStatusManager.Instance.SetPlaying();
            gameObject.SetActive(false);
        }
        else if (pButton == m_buMenu)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenScene_Menu();
        }
        else if (pButton == m_buLevelSelection)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenScene_LevelSelection();
        }
        else if (pButton == m_buReplay)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenScene_Gameplay();
        }
        else if (pButton == m_buOption)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            ThePopUpManager.Instance.Show_PopUp_Setting();
        }
    }
    #endregion

    void OnEnable()
    {
        // The same call runs in OnEnable and OnDisable, so each showing is paired with exactly one
        // call on hiding.
        Main_GamePlay.Instance.PauseOrReSumeGame();

        TheAdmobManager.Instance.ShowBanner();
    }
    void OnDisable()
    {
        Main_GamePlay.Instance.PauseOrReSumeGame();

        TheAdmobManager.Instance.HideBanner();
    }
}
