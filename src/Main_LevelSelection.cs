/*
 * Sets up the level selection screen. It shows the map for the player's current world and the gem
 * balance, reads the difficulty index, and wires each button to a popup, a scene change, an email
 * or a rewarded video. Awake publishes the instance before Start does the setup, and Show_Map and
 * ShowTextPlayerGem are public so they can be run again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main_LevelSelection : MonoBehaviour {

    /// <summary>
    /// Set in Awake so that it exists before any Start in the scene runs.
    /// </summary>
    public static Main_LevelSelection Instance;

    public GameObject m_objWorldGrass;
    public GameObject m_objWorldSnow;
    public GameObject m_objWorldRiver;

    public Sprite[] m_arrSpriteLevel;
    public Text m_txtTotalStar, m_txtPlayerCoin;
    /// <summary>
    /// m_iIndexDifficuft is copied in Start as the integer value of the player's difficulty enum.
    /// </summary>
    public int m_iIndexDifficuft = 0, m_iTotalStar;

    public Button m_buBack, m_buBuyCoin, m_buMap, m_buTowerInfo, m_buHeroRoom, m_buSetting, m_buShop, m_buBugReport, m_buFreeGem;

    void Awake()
    {
        Instance = this;
    }

	void Start () 
    {
        TheStringDefine.ScreenNerverSleep();
        // Time.timeScale is global and survives scene loads, so it is reset to normal speed here.
        Time.timeScale = 1.0f;
        ListenButton();
        Show_Map();
        ShowTextPlayerGem();

        m_iIndexDifficuft = (int)ThePlayerManager.Instance.eDifficuts;
        // The reward sits on one line and GEMS on the next; a reward of 5 reads +5 followed by
        // GEMS.
        m_buFreeGem.GetComponentInChildren<Text>().text = "+" + TheGameDataManager.Instance.GEM_FREE_REWARDED_VIDEO + "\n GEMS";

	}

    public void Show_Map ()
    {
        // One world root is shown at a time; FREEZE_LANDS shows the river object, and any other
        // world value leaves all three as they were.
        switch (ThePlayerManager.Instance.eCurrentWorld)
        {
            case ThePlayerManager.MY_WORLD.GRASS_LANDS:
            {
                m_objWorldGrass.SetActive (true);
                m_objWorldSnow.SetActive (false);
                m_objWorldRiver.SetActive (false);
                break;
            }
            case ThePlayerManager.MY_WORLD.SNOW_LANDS:
            {
                m_objWorldGrass.SetActive (false);
                m_objWorldSnow.SetActive (true);
                m_objWorldRiver.SetActive (false);
                break;
            }
            case ThePlayerManager.MY_WORLD.FREEZE_LANDS:
            {
                m_objWorldGrass.SetActive (false);
                m_objWorldSnow.SetActive (false);
                m_objWorldRiver.SetActive (true);
                break;
            }
        }
    }
    
    private void ListenButton ()
    {
        m_buBack.onClick.AddListener(()=> { SetFunctionButton(m_buBack); });
        m_buBuyCoin.onClick.AddListener(()=> { ThePopUpManager.Instance.Show_PopUp_IAP_Gem(); });
        m_buMap.onClick.AddListener(()=> { ThePopUpManager.Instance.Show_PopUp_Map(); });
        m_buHeroRoom.onClick.AddListener(()=> { SetFunctionButton(m_buHeroRoom); });
        m_buSetting.onClick.AddListener(()=> { ThePopUpManager.Instance.Show_PopUp_Setting(); });
        m_buTowerInfo.onClick.AddListener(()=> { SetFunctionButton(m_buTowerInfo); });
        m_buShop.onClick.AddListener(()=> { ThePopUpManager.Instance.Show_PopUp_ShopSkill(); });
        m_buBugReport.onClick.AddListener(()=> { SetFunctionButton(m_buBugReport); });
        m_buFreeGem.onClick.AddListener(()=> { SetFunctionButton(m_buFreeGem); });
    }

    /// <summary>
    /// Buttons are compared by reference. Hero room and tower info load their scenes, back returns
    /// to the menu, bug report opens an email whose subject starts with the bug tag, and free gem
    /// shows a rewarded video; each plays a click or back sound first.
    /// </summary>
    private void SetFunctionButton (Button pButton)
    {
        if (pButton == m_buHeroRoom)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenScene_HeroRoom();
        }
        else if (pButton == m_buBugReport)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.SentEmail(TheStringDefine.PUBLISH_EMAIL, "[BUG REPORT] " + TheGameDataManager.Instance.SHOWING_NAME);
        }
        else if (pButton == m_buFreeGem)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheAdmobManager.Instance.ShowRewarVideo();
        }
        else if (pButton == m_buBack)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            TheStringDefine.OpenScene_Menu();
        }
        else if (pButton == m_buTowerInfo)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            TheStringDefine.OpenScene_TowerInfo();
        }
    }

    public void ShowTextPlayerGem ()
    {
        // The gem balance is written into the label named for coins.
        m_txtPlayerCoin.text = ThePlayerManager.Instance.iMyGem.ToString();
    }
}
