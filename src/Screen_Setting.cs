/*
 * Settings panel that toggles music and sound mute through the audio manager, closes itself, or
 * opens an About popup. All four buttons route through one dispatcher, which identifies the sender
 * by comparing it against the serialized button references. Enabling and disabling the panel each
 * call the gameplay pause toggle, so the game is paused while the panel is open and resumed when
 * it hides. Disabling also saves player data. Button tint and labels are rebuilt from the audio
 * manager's mute flags on enable and after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Setting : MonoBehaviour 
{
    public Button   m_buMusic;
    public Button   m_buSound;
    public Button   m_buClose;
    public Button   m_buAbout;
    public Text     m_txtMusic;
    public Text     m_txtSound;

    void Start () 
    {
        ListenButton();
    }

    /// <summary>
    /// Each lambda passes its own button so that SetFunctionButton can tell by reference which one
    /// was pressed.
    /// </summary>
    void ListenButton()
    {
        m_buMusic.onClick.AddListener(()=>
        {
            SetFunctionButton(m_buMusic);
        });

        m_buSound.onClick.AddListener(()=>
        {
            SetFunctionButton(m_buSound);
        });

        m_buClose.onClick.AddListener(()=>
        {
            SetFunctionButton(m_buClose);
        });

        m_buAbout.onClick.AddListener(()=>
        {
            SetFunctionButton(m_buAbout);
        });
    }

    void SetFunctionButton(Button pButton)
    {
        if(pButton == m_buMusic)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            if(TheAudioManager.Mu_Instance.isMute())
                TheAudioManager.Mu_Instance.TurnOn();
            else
                TheAudioManager.Mu_Instance.TurnOff();
            // Init reads the mute flag back, so the label and tint show the state the toggle
            // actually produced.
            Init();
        }
        else if(pButton == m_buSound)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            if(TheAudioManager.So_Instance.isMute())
                TheAudioManager.So_Instance.TurnOn();
            else
                TheAudioManager.So_Instance.TurnOff();
            Init();
        }
        else if(pButton == m_buClose)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            // Deactivating the panel runs OnDisable, which saves data and resumes gameplay.
            gameObject.SetActive(false);
        }
        else if(pButton == m_buAbout)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            ThePopUpManager.Instance.Show_PopUp_About();
        }
    }

    /// <summary>
    /// Music and sound are checked independently: a gray tint with an "off" label means muted, and
    /// white with "on" means playing.
    /// </summary>
    void Init()
    {
        if(TheAudioManager.Mu_Instance.isMute())
        {
            m_buMusic.GetComponent<Image>().color = Color.gray;
            m_txtMusic.text = "Music off";
        }
        else
        {
            m_buMusic.GetComponent<Image>().color = Color.white;
            m_txtMusic.text = "Music on";
        }

        if(TheAudioManager.So_Instance.isMute())
        {
            m_buSound.GetComponent<Image>().color = Color.gray;
            m_txtSound.text = "Sound off";
        }
        else
        {
            m_buSound.GetComponent<Image>().color = Color.white;
            m_txtSound.text = "Sound on";
        }
    }

    void OnEnable()
    {
        Init();
        // The same toggle runs on enable and on disable, so it is expected to flip pause state
        // each time. The null check lets the panel open in scenes that have no gameplay instance.
        if( Main_GamePlay.Instance )
            Main_GamePlay.Instance.PauseOrReSumeGame();
    }

    void OnDisable()
    {
        // Data is saved before gameplay is resumed.
        if( ThePlayerSavingData.Instance )
            ThePlayerSavingData.Instance.SAVE_DATA();

        if( Main_GamePlay.Instance )
            Main_GamePlay.Instance.PauseOrReSumeGame();
    }
}
