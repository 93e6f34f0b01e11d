/*
 * Runs the heroes room, where four heroes are picked by tapping world-space sprites rather than UI
 * buttons. On each mouse press, Update raycasts at the pointer and dispatches by the hit
 * collider's name, either to ChooseHero with a fixed index or to Button_Buy. ChooseHero redraws
 * every selector button, fills in the chosen hero's name, level, price, stat bars and next-level
 * preview, and saves. Button_Buy and UnlockHero both end by calling it so the view reflects the
 * changed hero. m_iHeroWasChoosedIndex carries the selection between these methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main_HeroRoom : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so other objects can use it only after this Start has run.
    /// </summary>
    public static Main_HeroRoom Instance;
    public Sprite m_spButtonHeroOn, m_spButtonHeroOff;
    public Sprite m_spGem, m_spDollar;

    public GameObject[] arrAnimationIcon;
    public GameObject[] arrButtonChooseHeros;
    public GameObject m_objAniUpgrade;

    public Image m_BarDistance, m_BarTimeReload, m_BarDamageBow, m_BarTimelife;
    public Text m_txtBar_Distance, m_txtBar_TimeReload, m_txtBar_DamageBow, m_txtBar_Timelife;

    /// <summary>
    /// Index of the selected hero into LIST_HERO_IN_GAME, arrButtonChooseHeros and
    /// arrAnimationIcon; only ChooseHero sets it.
    /// </summary>
    private int m_iHeroWasChoosedIndex = 0;
    /// <summary>
    /// Resting local y shared by all selector buttons, taken from the first one; the selected
    /// button sits 0.3 below it.
    /// </summary>
    private float m_fPosY;

    public Text m_txtPlayerGem;
    public Button m_buBack, m_buAddGem;

    public TextMesh m_txtNameHero, m_txtHeroLevel, m_txtButtonPrice;
    public Text m_txtContent;
    
    void Start () 
    {
        Instance = this;
        m_buBack.onClick.AddListener(()=> { SetButton(m_buBack); });
        m_buAddGem.onClick.AddListener(()=> { SetButton(m_buAddGem); });

        // Must be read before ChooseHero(0), which places every button relative to this value.
        m_fPosY = arrButtonChooseHeros[0].transform.localPosition.y;
        ShowGem();
        ChooseHero(0);
	}

    /// <summary>
    /// Buttons are told apart by reference: back loads the level selection scene, and add-gem opens
    /// the gem purchase popup.
    /// </summary>
    private void SetButton (Button pbutton)
    {
        if (pbutton == m_buBack)
        {
            TheStringDefine.OpenScene_LevelSelection();
        }
        else if (pbutton == m_buAddGem)
        {
            ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
        }
    }

    public void ShowGem ()
    {
        m_txtPlayerGem.text = ThePlayerManager.Instance.iMyGem.ToString();
    }

    /// <summary>
    /// One action button serves both cases: for an unlocked hero it spends gems on a level, for a
    /// locked one it starts the purchase.
    /// </summary>
    public void Button_Buy ()
    {
        if (TheHeroManager.Instance.LIST_HERO_IN_GAME[m_iHeroWasChoosedIndex].bUnlocked)
        {
            if (TheHeroManager.Instance.LIST_HERO_IN_GAME[m_iHeroWasChoosedIndex].eLevel >= TheHeroManager.Instance.m_iMaxLevel)
            {
                Debug.Log ("Max Level");
            }
            else
            {
                // The price comes from arrPriveUpgrade by hero index, the same value ChooseHero
                // shows on the button.
                if (ThePlayerManager.Instance.iMyGem >= TheHeroManager.Instance.arrPriveUpgrade[m_iHeroWasChoosedIndex])
                {                
                    ThePlayerManager.Instance.iMyGem -= TheHeroManager.Instance.arrPriveUpgrade[m_iHeroWasChoosedIndex];

                    TheHeroManager.INFOR_HERO temp = TheHeroManager.Instance.LIST_HERO_IN_GAME[m_iHeroWasChoosedIndex]; 
                    temp.eLevel++;

                    // Each stat follows the same order of step, round and clamp; e.g. time life
                    // 4.5 plus a step of 0.25 becomes 4.75 and stays unless above m_iMaxTimelife.
                    temp.eHero_Distance += temp.m_iUnitUpgrate_Distance;
                    temp.eHero_Distance = (float)System.Math.Round(temp.eHero_Distance, 2);
                    if (temp.eHero_Distance > TheHeroManager.Instance.m_iMaxDistance)
                    {
                        temp.eHero_Distance = TheHeroManager.Instance.m_iMaxDistance;
                    }

                    // Reload shrinks per level and is held at m_fMinTimeReload from below; e.g.
                    // 0.6 minus 0.2 gives 0.4, which is raised to the minimum if that is higher.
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
                    
                    // Storing the record back must come before ChooseHero, since ChooseHero reads
                    // the list to refresh the text and bars and to save.
                    TheHeroManager.Instance.LIST_HERO_IN_GAME[m_iHeroWasChoosedIndex] = temp;
                    ChooseHero(m_iHeroWasChoosedIndex);
                }
                else
                {
                    ThePopUpManager.Instance.Show_PopUp_Note ();
                    ThePopUpManager.Instance.POPUP_NOTE.GetComponent<Screen_Note>(). SetNote (Screen_Note.NOTE.NoteEnoughtGem, "Not enghout gem! Get gems now?");
                }
            }
        }
        else
        {
            // A locked hero is bought according to the selection index; an index outside 0 to 3
            // starts no purchase.
            switch (m_iHeroWasChoosedIndex)
            {
                case 0:
                    TheIAPManager.Instance.Buy_Hero_Magic ();
                    break;
                case 1:
                    TheIAPManager.Instance.Buy_Hero_Viking ();
                    break;
                case 2:
                    TheIAPManager.Instance.Buy_Hero_Fighter ();
                    break;
                case 3:
                    TheIAPManager.Instance.Buy_Hero_Arrow ();
                    break;
            }
        }
        // Runs on every path, including the max-level and purchase branches, so the gem label
        // shows the current balance.
        ShowGem ();
    }

    /// <summary>
    /// Marks the hero at pIndex as unlocked and selects it, which hides its lock overlay and
    /// switches its price from dollars to gems.
    /// </summary>
    public void UnlockHero (int pIndex)
    {
        TheHeroManager.INFOR_HERO temp = TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex]; 
        temp.bUnlocked = true;
        TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex] = temp;
        ChooseHero (pIndex);
    }
    
    void Update () 
    {
	    // A 2D raycast with zero direction returns the collider under the pressed point; a press
	    // on empty space hits nothing and is ignored.
	    if (Input.GetMouseButtonDown (0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (!hit)
            {
                return;
            }
            else
            {
                // Dispatch is by GameObject name, so renaming a scene object disconnects it; the
                // four hero names map to indexes 0 to 3.
                switch (hit.collider.name)
                {
                    case "Button_BuyOrUpgrade":
                        Button_Buy ();
                        break;
                    case "Hero_Wizard":
                        ChooseHero (0);
                        break;
                    case "Hero_Rock":
                        ChooseHero (1);
                        break;
                    case "Hero_Samurai":
                        ChooseHero (2);
                        break;
                    case "Hero_Archaer":
                        ChooseHero (3);
                        break;
                }
            }
        }
	}

    private void ChooseHero (int pIndex)
    {
        // Every selector is redrawn on each call, so only the chosen one ends up lowered, lit and
        // animated.
        for (int i = 0; i < arrButtonChooseHeros.Length; i++ )
        {
            if (TheHeroManager.Instance.LIST_HERO_IN_GAME[i].bUnlocked)
            {
                // Child 1 is the lock overlay: white times 0 is fully transparent for unlocked
                // heroes, and white times 1 is opaque for locked ones.
                arrButtonChooseHeros[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.white * 0f;
            }
            else
            {
                arrButtonChooseHeros[i].transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.white * 1f;
            }
            if ( i == pIndex)
            {
                m_iHeroWasChoosedIndex = pIndex;
                arrButtonChooseHeros[i].transform.localPosition = new Vector2 (arrButtonChooseHeros[i].transform.localPosition.x, m_fPosY - 0.3f);
                arrButtonChooseHeros[i].GetComponent<SpriteRenderer>().sprite = m_spButtonHeroOn;
                arrAnimationIcon[i].gameObject.SetActive (true);

                m_txtNameHero.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].Hero_Name;
                m_txtContent.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].Hero_Content;
                m_txtHeroLevel.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eLevel.ToString();
                // Unlocked heroes show the gem upgrade price and the upgrade animation; locked
                // ones show the dollar unlock price, with the dollar sprite on the price's
                // sibling.
                if ( TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].bUnlocked)
                {
                    m_objAniUpgrade.SetActive (true);
                    m_txtButtonPrice.text = TheHeroManager.Instance.arrPriveUpgrade[pIndex].ToString();
                    m_txtButtonPrice.transform.parent.GetChild(0).GetComponent<SpriteRenderer>().sprite = m_spGem;
                }
                else
                {
                    m_objAniUpgrade.SetActive (false);
                    m_txtButtonPrice.text = TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].fDollarPriceUnlock.ToString();
                    m_txtButtonPrice.transform.parent.GetChild(0).GetComponent<SpriteRenderer>().sprite = m_spDollar;
                }
                // Stat labels are rounded to two decimals, and damage to a whole number.
                m_txtBar_Distance.text = System.Math.Round (TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_Distance ,2) + "m";
                m_txtBar_TimeReload.text = System.Math.Round (TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_TimeReload ,2) + "s";
                m_txtBar_DamageBow.text = Mathf.Round (TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_Damege_Bow) + "";
                m_txtBar_Timelife.text = System.Math.Round (TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_TimeLife ,2) + "s";

                // Bars fill by value over max, and Image keeps fillAmount within 0 to 1; reload
                // uses a fixed max of 5, so 2.5 seconds fills half the bar.
                ShowBar(m_BarDistance, TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_Distance, TheHeroManager.Instance.m_iMaxDistance);
                ShowBar(m_BarTimeReload, TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_TimeReload , 5f);
                ShowBar(m_BarDamageBow, TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_Damege_Bow , TheHeroManager.Instance.m_iMaxDamageBow);
                ShowBar(m_BarTimelife, TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_TimeLife, TheHeroManager.Instance.m_iMaxTimelife);
                // Replaces the content text set above with a preview that adds one upgrade step to
                // each stat, rounded like the labels; e.g. reload 1.2 with a step of 0.1 shows
                // 1.1s.
                m_txtContent.text = "NEXT LEVEL \nDistance: " + System.Math.Round ((TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_Distance + 
                                                                                             TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].m_iUnitUpgrate_Distance ), 2) + "m\n" +
                                                            "Reload: " + System.Math.Round ((TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_TimeReload - 
                                                                                            TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].m_iUnitUpgrate_TimeReload ), 2) + "s\n" +
                                                            "Damage: " + Mathf.Round ((TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_Damege_Bow + 
                                                                                         TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].m_iUnitUpgrate_DamageBow )) + " \n" +
                                                            "Timelife: " + System.Math.Round((TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].eHero_TimeLife + 
                                                                                             TheHeroManager.Instance.LIST_HERO_IN_GAME[pIndex].m_iUnitUpgrate_Timelife), 2) + "s\n";
                
                // Saving runs on every selection, including the one from Start, but only when a
                // saving object exists.
                if (ThePlayerSavingData.Instance)
                {
                    ThePlayerSavingData.Instance.SAVE_DATA();
                }
            }
            else
            {
                arrButtonChooseHeros[i].transform.localPosition = new Vector2 (arrButtonChooseHeros[i].transform.localPosition.x, m_fPosY);
                arrButtonChooseHeros[i].GetComponent<SpriteRenderer>().sprite = m_spButtonHeroOff;
                arrAnimationIcon[i].gameObject.SetActive (false);
            }
        }
    }

    /// <summary>
    /// The fill ratio is value over max; e.g. distance 6 against a max of 10 fills 0.6.
    /// </summary>
    private void ShowBar (Image pBar, float pValue, float pMaxValue)
    {
        pBar.fillAmount = (pValue / pMaxValue);  
    }
}
