/*
 * Skill shop that sells four support skills for gems, with prices read from the game data manager.
 * Start attaches a listener to each skill button and to the gem purchase button, writes each price
 * onto its button, sizes fonts from the screen width and caches each button's parent as that
 * skill's entry. Each entry is expected to have a title at child 0, the buy button, a description
 * at child 3 and a count text under child 4. A successful purchase deducts gems and increments the
 * owned count in the player manager. Disabling the panel saves data and asks other screens to
 * refresh their gem and skill displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_ShopSub : MonoBehaviour 
{
    /// <summary>
    /// Selects the price, counter and entry object that ButtonBuySkill uses; each member maps to
    /// one button wired in Start.
    /// </summary>
    public enum SKILL
    {
    	Freeze,
    	Exploision,
    	Upgrade,
    	Thunder,
    }

    public Text m_txtUserGem;
    public Button m_buSkillFreeze;
    public Button m_buSkillExploision;
    public Button m_buSkillUpgrade;
    public Button m_buThunder;
    public Button m_buCallGemIap;
    /// <summary>
    /// These hold the parent objects of the skill buttons. They are assigned at the end of Start
    /// and stay null until Start has run.
    /// </summary>
    private GameObject  m_trackFreeze;
    private GameObject  m_trackExploision;
    private GameObject  m_trackUpgrade;
    private GameObject  m_trackThunder;

	// Use this for initialization
	void Start () 
    {
        m_buSkillFreeze.onClick.AddListener(()=>
        {
            ButtonBuySkill(SKILL.Freeze);
        });
        m_buSkillExploision.onClick.AddListener(()=>
        {
            ButtonBuySkill(SKILL.Exploision);
        });
        m_buSkillUpgrade.onClick.AddListener(()=>
        {
            ButtonBuySkill(SKILL.Upgrade);
        });
        m_buThunder.onClick.AddListener(()=>
        {
            ButtonBuySkill(SKILL.Thunder);
        });
        m_buCallGemIap.onClick.AddListener(()=>
        {
            ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
        });
        // The price text is the first Text found under the button, which is the same child 0
        // resized below.
        m_buSkillFreeze.GetComponentInChildren<Text>().text		= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_FREEZE.ToString();
        m_buSkillExploision.GetComponentInChildren<Text>().text	= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_EXPLOSION.ToString();
        m_buSkillUpgrade.GetComponentInChildren<Text>().text	= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_UPGRADE.ToString();
        m_buThunder.GetComponentInChildren<Text>().text			= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_THUNDER.ToString();
        // Sizes are integer divisions of screen width. On a 1080-pixel-wide screen, titles and
        // counts get 36, button text gets 40 and descriptions get 24.
        m_buSkillFreeze.transform.parent.GetChild(0).GetComponent<Text>().fontSize	= Screen.width/30;
        m_buSkillFreeze.transform.GetChild(0).GetComponent<Text>().fontSize			= Screen.width/27;
        m_buSkillFreeze.transform.parent.GetChild(3).GetComponent<Text>().fontSize	= Screen.width/45;
        m_buSkillFreeze.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().fontSize 	= Screen.width/30;
        m_buSkillExploision.transform.parent.GetChild(0).GetComponent<Text>().fontSize		= Screen.width/30;
        m_buSkillExploision.transform.GetChild(0).GetComponent<Text>().fontSize				= Screen.width/27;
        m_buSkillExploision.transform.parent.GetChild(3).GetComponent<Text>().fontSize		= Screen.width/45;
        m_buSkillExploision.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().fontSize 	= Screen.width/30;
        m_buSkillUpgrade.transform.parent.GetChild(0).GetComponent<Text>().fontSize		= Screen.width/30;
        m_buSkillUpgrade.transform.GetChild(0).GetComponent<Text>().fontSize			= Screen.width/27;
        m_buSkillUpgrade.transform.parent.GetChild(3).GetComponent<Text>().fontSize		= Screen.width/45;
        m_buSkillUpgrade.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().fontSize 	= Screen.width/30;
        m_buThunder.transform.parent.GetChild(0).GetComponent<Text>().fontSize			= Screen.width/30;
        m_buThunder.transform.GetChild(0).GetComponent<Text>().fontSize					= Screen.width/27;
        m_buThunder.transform.parent.GetChild(3).GetComponent<Text>().fontSize			= Screen.width/45;
        m_buThunder.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().fontSize 		= Screen.width/30;
        // Cached so that ButtonBuySkill can toggle the whole entry without walking the hierarchy
        // again.
        m_trackFreeze		= m_buSkillFreeze.transform.parent.gameObject;
        m_trackExploision	= m_buSkillExploision.transform.parent.gameObject;
        m_trackUpgrade		= m_buSkillUpgrade.transform.parent.gameObject;
        m_trackThunder		= m_buThunder.transform.parent.gameObject;
	}
	
    void OnEnable()
    {
        if( TheGameStatusManager.Instance != null )
            TheGameStatusManager.Instance.ShowPopUpState();

        ShowGem();
        ShowNumSkill();
    }

    void OnDisable()
    {
        if( TheGameStatusManager.Instance != null )
            TheGameStatusManager.Instance.HidePopUpState();
        
        if(ThePlayerSavingData.Instance != null)
            ThePlayerSavingData.Instance.SAVE_DATA();

        // Each refresh is wrapped separately, so that a missing level selection or support manager
        // does not stop the other refresh or the close. Any exception is discarded.
        try
        {
            Main_LevelSelection.Instance.ShowTextPlayerGem();
        }
        catch(System.Exception)
        {
            
        }

        try
        {
            TheSupportManager.Instance.ShowTextNumSkillAll();
        }
        catch(System.Exception)
        {
            
        }
    }

    /// <summary>
    /// Counts come from the player manager; note that the Exploision skill's counter is
    /// iNumSkillBoom.
    /// </summary>
    void ShowNumSkill()
    {
        m_buSkillFreeze.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().text		= ThePlayerManager.Instance.iNumSkillFreeze.ToString();
        m_buSkillExploision.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().text	= ThePlayerManager.Instance.iNumSkillBoom.ToString();
        m_buSkillUpgrade.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().text		= ThePlayerManager.Instance.iNumSkillUpgrade.ToString();
        m_buThunder.transform.parent.GetChild(4).GetChild(0).GetComponent<Text>().text			= ThePlayerManager.Instance.iNumSkillThunder.ToString();
    }

    void ButtonBuySkill(SKILL pSkill)
    {
        // The purchase sound plays before the gem check, so it is heard even when the purchase
        // fails.
        TheAudioManager.So_Instance.Sound_AddCoinTower();
        switch(pSkill)
        {
            case SKILL.Freeze:
                // Each case follows the same rule, that gems must be at least the price. For
                // example, with 30 gems a price of 30 leaves 0 gems and adds one skill, while a
                // price of 31 opens the gem purchase popup and changes nothing.
                if(ThePlayerManager.Instance.iMyGem >= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_FREEZE)
                {
                    ThePlayerManager.Instance.iMyGem -= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_FREEZE;
                    ThePlayerManager.Instance.iNumSkillFreeze ++;
                    // Switching the entry off and on re-runs any enable-driven behaviour on it.
                    m_trackFreeze.gameObject.SetActive(false);
                    m_trackFreeze.gameObject.SetActive(true);
                }
                else
                {
                    ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
                }
            break;

            case SKILL.Exploision:
                if(ThePlayerManager.Instance.iMyGem >= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_EXPLOSION)
                {
                    ThePlayerManager.Instance.iMyGem -= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_EXPLOSION;
                    ThePlayerManager.Instance.iNumSkillBoom ++;
                    m_trackExploision.gameObject.SetActive(false);
                    m_trackExploision.gameObject.SetActive(true);
                }
                else
                {
                    ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
                }
            break;

            case SKILL.Upgrade:
                if(ThePlayerManager.Instance.iMyGem >= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_UPGRADE)
                {
                    ThePlayerManager.Instance.iMyGem -= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_UPGRADE;
                    ThePlayerManager.Instance.iNumSkillUpgrade ++;
                    m_trackUpgrade.gameObject.SetActive(false);
                    m_trackUpgrade.gameObject.SetActive(true);
                }
                else
                {
                    ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
                }
            break;

            case SKILL.Thunder:
                if(ThePlayerManager.Instance.iMyGem >= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_THUNDER)
                {
                    ThePlayerManager.Instance.iMyGem -= TheGameDataManager.Instance.GEM_SKILL_SUPPORT_THUNDER;
                    ThePlayerManager.Instance.iNumSkillThunder ++;
                    m_trackThunder.gameObject.SetActive(false);
                    m_trackThunder.gameObject.SetActive(true);
                }
                else
                {
                    ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
                }
            break;
        }
        // These refreshes run after every case, including a failed purchase.
        ShowNumSkill();
        ShowGem();
    }

    public void ShowGem()
    {
        m_txtUserGem.text = ThePlayerManager.Instance.iMyGem.ToString();
    }

    /// <summary>
    /// Deactivating the panel runs OnDisable, which saves data and refreshes the other screens.
    /// </summary>
    public void ButonClose()
    {
        TheAudioManager.So_Instance.Sound_Button_Back();
        gameObject.SetActive(false);
    }
}
