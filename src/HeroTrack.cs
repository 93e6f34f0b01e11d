/*
 * Drives one hero's row in the heroes room. It fills the row's labels, icon and buttons from that
 * hero's entry in TheHeroManager.Instance.LIST_HERO_IN_GAME, and lets the player buy a locked hero
 * through TheIAPManager or spend gems to level up an unlocked one. Start wires the three buttons,
 * registers the row in Main_HeroesRoom.Instance.arrHeroTrack under the hero's enum index, and
 * calls Init. An upgrade edits the hero entry, stores it back, calls Init again so the row shows
 * the new values, and saves when a saving object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroTrack : MonoBehaviour {

	/// <summary>
	/// Selects this row's hero; its int value is the index into LIST_HERO_IN_GAME and arrHeroTrack,
	/// so it must match that list's order.
	/// </summary>
	public TheHeroManager.HERO m_eHero;
	public Text m_txtHeroName;
	public Text m_txtLevel;
	public Text m_txtLevelTitle;
	public Text m_txtInfoDistance;
	public Text m_txtInfoReload;
	public Text m_txtInfoTimelife;
	public Text m_txtInfoDamage;
	public Button m_buBuy;
	public Button m_buUpgrade;
	public Button m_buMoreInfo;
	public Image m_iHeroIcon;
	public GameObject m_objLock;
    public GameObject m_objArrowUp;
	public GameObject m_fxHeroUpgrade;
	
	void Start () 
	{
        m_buBuy.onClick.AddListener(()=> { Button_Buy(); });
        m_buUpgrade.onClick.AddListener(()=> { Button_Upgrade(); });
        m_buMoreInfo.onClick.AddListener(()=> { Main_HeroesRoom.Instance.MoreInfo(m_eHero); });

        // Registering under the enum index lets other code reach this row by hero;
        // Main_HeroesRoom.Instance must already be set when this Start runs.
        Main_HeroesRoom.Instance.arrHeroTrack[(int)m_eHero] = this;
        Init();
	}

    public void Init ()
    {
        m_txtHeroName.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].Hero_Name.ToUpper();
        m_txtLevel.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].eLevel.ToString();
        m_txtInfoDistance.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].eHero_Distance.ToString() + "m";
        m_txtInfoReload.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].eHero_TimeReload.ToString() + "s";
        m_txtInfoTimelife.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].eHero_TimeLife.ToString() + "s";
        m_txtInfoDamage.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].eHero_Damege_Bow.ToString();

        // Font sizes scale with screen width using integer division, so a 1080-pixel-wide screen
        // gives 36 for the name, 19 for the level title, 43 for the level and 24 for each stat.
        m_txtHeroName.fontSize = Screen.width / 30;
        m_txtLevelTitle.fontSize = Screen.width / 55;
        m_txtLevel.fontSize = Screen.width / 25;
        m_txtInfoDistance.fontSize = Screen.width / 45;
        m_txtInfoReload.fontSize = Screen.width / 45;
        m_txtInfoTimelife.fontSize = Screen.width / 45;
        m_txtInfoDamage.fontSize = Screen.width / 45;
        m_buBuy.GetComponentInChildren<Text>(true).fontSize = Screen.width / 30;
        m_buUpgrade.GetComponentInChildren<Text>(true).fontSize = Screen.width / 30;

        m_iHeroIcon.sprite = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].SpriIcon;
        // Unlocked heroes get the up arrow and an upgrade button showing the gem price; locked
        // heroes get the lock and a buy button priced in dollars.
        if (TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].bUnlocked)
        {
            this.m_objLock.gameObject.SetActive(false);
            this.m_objArrowUp.gameObject.SetActive(true);

            m_buBuy.gameObject.SetActive(false);
            m_buUpgrade.gameObject.SetActive(true);

            this.m_buUpgrade.transform.GetChild(0).GetComponent<Text>().text = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].iPriceUpgrade.ToString();
        }
        else
        {
            this.m_objLock.gameObject.SetActive(true);
            this.m_objArrowUp.gameObject.SetActive(false);

            m_buBuy.gameObject.SetActive(true);
            m_buBuy.GetComponentInChildren<Text>().text = "$" + TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].fDollarPriceUnlock;

            m_buUpgrade.gameObject.SetActive(false);
        }
        
    }

    public void Button_Upgrade ()
    {
        // Nothing happens for a locked hero, and a hero at or above m_iMaxLevel only logs.
        if (TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].bUnlocked)
        {
            if (TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].eLevel >= TheHeroManager.Instance.m_iMaxLevel)
            {
                Debug.Log("Max Level");
            }
            else
            {
                // The check allows spending the exact balance, which leaves zero gems.
                if (ThePlayerManager.Instance.iMyGem >= TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].iPriceUpgrade)
                {
                    ThePlayerManager.Instance.iMyGem -= TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero].iPriceUpgrade;

                    TheHeroManager.INFOR_HERO temp = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero];
                    temp.eLevel++;

                    // Switching the effect off before on re-enables it every time, so whatever it
                    // plays on enable starts again even if it was still active.
                    m_fxHeroUpgrade.gameObject.SetActive(false);
                    m_fxHeroUpgrade.gameObject.SetActive(true);

                    // Each stat takes one step, is rounded to two decimals, then clamped; e.g.
                    // distance 3.3 plus a step of 0.15 gives 3.45, kept unless it passes
                    // m_iMaxDistance.
                    temp.eHero_Distance += temp.m_iUnitUpgrate_Distance;
                    temp.eHero_Distance = (float)System.Math.Round(temp.eHero_Distance, 2);
                    if (temp.eHero_Distance > TheHeroManager.Instance.m_iMaxDistance)
                    {
                        temp.eHero_Distance = TheHeroManager.Instance.m_iMaxDistance;
                    }

                    // Reload time falls with each level, so it is clamped from below at
                    // m_fMinTimeReload rather than at a maximum.
                    temp.eHero_TimeReload -= temp.m_iUnitUpgrate_TimeReload;
                    temp.eHero_TimeReload = (float)System.Math.Round(temp.eHero_TimeReload, 2);
                    if (temp.eHero_TimeReload < TheHeroManager.Instance.m_fMinTimeReload)
                    {
                        temp.eHero_TimeReload = TheHeroManager.Instance.m_fMinTimeReload;
                    }

                    temp.eHero_Damege_Bow += temp.m_iUnitUpgrate_DamageBow;
                    temp.eHero_Damege_Bow = (int)Mathf.Round(temp.eHero_Damege_Bow);
                    if (temp.eHero_Damege_Bow > TheHeroManager.Instance.m_iMaxDamageBow)
                    {
                        temp.eHero_Damege_Bow = TheHeroManager.Instance.m_iMaxDamageBow;
                    }

                    temp.eHero_TimeLife += temp.m_iUnitUpgrate_Timelife;
                    temp.eHero_TimeLife = (float)System.Math.Round(temp.eHero_TimeLife, 2);
                    if (temp.eHero_TimeLife > TheHeroManager.Instance.m_iMaxTimelife)
                    {
                        temp.eHero_TimeLife = TheHeroManager.Instance.m_iMaxTimelife; 
                    }

                    // The edited record takes effect only once stored back into the list, and Init
                    // reads from the list, so this must come first.
                    TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)m_eHero] = temp;
                    Init();
                    Main_HeroesRoom.Instance.ShowGem();
                    TheAudioManager.So_Instance.Sound_HeroLevelUp();
                    if (ThePlayerSavingData.Instance)
                    {
                        ThePlayerSavingData.Instance.SAVE_DATA();
                    }
                    // Toggling the registered row off and on re-runs its enable handling after the
                    // refresh.
                    Main_HeroesRoom.Instance.arrHeroTrack[(int)m_eHero].gameObject.SetActive (false);
                    Main_HeroesRoom.Instance.arrHeroTrack[(int)m_eHero].gameObject.SetActive (true);

                    // sent analystic
                    GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.HEROES_UPGRADE, m_eHero.ToString() + " | LEVEL: " + temp.eLevel.ToString(), string.Empty, 0L);

                }
                else
                {
                    // Without enough gems the note popup opens with the gem-shortage note instead.
                    ThePopUpManager.Instance.Show_PopUp_Note();
                    ThePopUpManager.Instance.POPUP_NOTE.GetComponent<Screen_Note>().SetNote(Screen_Note.NOTE.NoteEnoughtGem, "Not enghout gem! Get gems now?");
                }
            }
        }
    }

    public void Button_Buy ()
    {
        // StoneMan uses Buy_Hero_Viking and GunMan uses Buy_Hero_Fighter; any hero without a case
        // starts no purchase.
        switch (m_eHero)
        {
            case TheHeroManager.HERO.Hero_Magic:
                TheIAPManager.Instance.Buy_Hero_Magic();
                break;
            case TheHeroManager.HERO.Hero_StoneMan:
                TheIAPManager.Instance.Buy_Hero_Viking();
                break;
            case TheHeroManager.HERO.Hero_GunMan:
                TheIAPManager.Instance.Buy_Hero_Fighter();
                break;
            case TheHeroManager.HERO.Hero_Arrow:
                TheIAPManager.Instance.Buy_Hero_Arrow();
                break;
        }
    }
}
