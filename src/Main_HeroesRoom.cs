/*
 * Drives the heroes room screen: it shows the player's gems, unlocks a hero by flagging its entry
 * in TheHeroManager's list, calling Init on its HeroTrack and saving, and fills a hero detail
 * panel for MoreInfo. Instance lets other scripts reach UnlockHero, MoreInfo and ShowGem. Heroes
 * are addressed by casting the HERO enum to an index into LIST_HERO_IN_GAME and arrHeroTrack, so
 * both must follow the enum's order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Main_HeroesRoom : MonoBehaviour {

    public static  Main_HeroesRoom  Instance;

    /// <summary>
    /// One slot per hero in LIST_HERO_IN_GAME, indexed by (int)HERO.
    /// </summary>
    public  HeroTrack[]              arrHeroTrack;
    public  Text                     m_txtGems;
    public  Button                   m_buBack;
    public  Button                   m_buOpenGemPopup;
	public 	Button 				     m_buCloseScreenInfo;
	public  Text					 m_txtScHeroName;
	public  Text					 m_txtScLevelTitle;
	public  Text					 m_txtNextLevel;
	public  Text					 m_txtScLevel;
	public  Text					 m_txtScInfoDistance;
	public  Text					 m_txtScInfoReload;
	public  Text					 m_txtScInfoTimelife;
	public  Text					 m_txtScInfoDamage;
	public  Text 					 m_txtScContent;
	public  Image					 m_imaScIcon;
	public 	GameObject				 m_objScreenInfo;

    void Awake()
    {
        Instance = this;
        // This replaces any array set in the inspector with one of empty slots sized to the hero
        // count; UnlockHero needs the slot of its hero filled before it runs.
        arrHeroTrack = new HeroTrack[TheHeroManager.Instance.LIST_HERO_IN_GAME.Count];
        // Needs ThePlayerManager.Instance to exist already.
        ShowGem();         
    }

    void Start()
    {
        m_buBack.onClick.AddListener(delegate { ButtonBack(); });
        m_buOpenGemPopup.onClick.AddListener(delegate { ThePopUpManager.Instance.Show_PopUp_IAP_Gem(); });
		m_buCloseScreenInfo.onClick.AddListener(delegate { ThePopUpManager.Instance.ClosePopUp(m_objScreenInfo); });
		// Font sizes follow screen width, e.g. width 1000 gives names 40, stat values 25 and the
		// texts beside them 15.
		m_txtScHeroName.fontSize = Screen.width / 25;
		m_txtScLevel.fontSize = Screen.width / 25;
		m_txtScInfoDistance.fontSize = Screen.width / 40;
		// The Text at child index 1 under each stat value's parent gets the smaller size.
		m_txtScInfoDistance.transform.parent.GetChild(1).GetComponent<Text>().fontSize = Screen.width / 65;
		m_txtScInfoReload.fontSize = Screen.width / 40;
		m_txtScInfoReload.transform.parent.GetChild(1).GetComponent<Text>().fontSize = Screen.width / 65;
		m_txtScInfoTimelife.fontSize = Screen.width / 40;
		m_txtScInfoTimelife.transform.parent.GetChild(1).GetComponent<Text>().fontSize = Screen.width / 65;
		m_txtScInfoDamage.fontSize = Screen.width / 40;
		m_txtScInfoDamage.transform.parent.GetChild(1).GetComponent<Text>().fontSize = Screen.width / 65;
		m_txtScContent.fontSize = Screen.width / 55;
		m_txtScLevelTitle.fontSize = Screen.width / 45;
		m_txtNextLevel.fontSize = Screen.width / 35;
    }

    void ButtonBack()
    {
        TheAudioManager.So_Instance.Sound_Button_Back();
        TheStringDefine.OpenScene_LevelSelection();       
    }

    public void UnlockHero(TheHeroManager.HERO eHero)
    {
        TheAudioManager.So_Instance.Sound_GetHeroIAP();
        TheHeroManager.INFOR_HERO newInfo = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)eHero];
        // The entry is read, changed and written back into the list before Init is called on that
        // hero's track.
        newInfo.bUnlocked = true;
        TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)eHero] = newInfo;
        arrHeroTrack[(int)eHero].Init();

        //RECORD DATA
        if (ThePlayerSavingData.Instance)
        {
            ThePlayerSavingData.Instance.SAVE_DATA();
        }
		// The event label is "BUY: " followed by the hero's enum name.
		GoogleAnalyticsV4.instance._SentEvent (GoogleAnalyticsV4.EVENT.Screen_HeroesShop, "BUY: "+eHero.ToString(),string.Empty,0);
    }

	/// <summary>
	/// Opens the detail panel and fills it for one hero; m_buCloseScreenInfo closes it through
	/// ThePopUpManager.
	/// </summary>
	public void MoreInfo(TheHeroManager.HERO eHero){
		TheAudioManager.So_Instance.Sound_Button_Click ();
		m_objScreenInfo.gameObject.SetActive (true);
		m_txtScHeroName.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].Hero_Name.ToUpper ();
		// The level is shown out of the maximum level, e.g. "7/20".
		m_txtScLevel.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eLevel.ToString ()+"/"+TheHeroManager.Instance.m_iMaxLevel;
		// Each stat reads "current->next level", the next being current+upgrade step, e.g.
		// distance 5 with step 1 gives "5->6m"; the reload goes down by its step.
		m_txtScInfoDistance.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_Distance.ToString ()+"->"+(TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_Distance+TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].m_iUnitUpgrate_Distance).ToString()+"m";
		m_txtScInfoReload.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_TimeReload.ToString ()+"->"+(TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_TimeReload-TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].m_iUnitUpgrate_TimeReload).ToString()+"s";
		// Time life goes up by its step, and damage is shown with no unit.
		m_txtScInfoTimelife.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_TimeLife.ToString ()+"->"+(TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_TimeLife+TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].m_iUnitUpgrate_Timelife).ToString()+"s";
		m_txtScInfoDamage.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_Damege_Bow.ToString ()+"->"+(TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].eHero_Damege_Bow+TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].m_iUnitUpgrate_DamageBow).ToString();
		m_imaScIcon.sprite = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].SpriBody;
		m_txtScContent.text = TheHeroManager.Instance.LIST_HERO_IN_GAME [(int)eHero].Hero_Content;

	}

    public void ShowGem()
    {
        m_txtGems.text = ThePlayerManager.Instance.iMyGem.ToString();
    }
}
