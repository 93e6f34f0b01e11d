/*
 * Coin shop that trades the player's gems for coins, with amounts and prices read from the game
 * data's coin list. Start wires four fixed offer entries and a gem-purchase button, then fills
 * each entry's text from the list item at the same index and scales fonts to the screen width.
 * Each offer object is expected to have a label at child 0 and a buy button at child 2, with the
 * price text at that button's child 0, plus an optional text under child 3. Enabling the panel
 * shows the popup state, the gem and coin totals and a banner ad; disabling reverses these and
 * saves player data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_ShopCoin : MonoBehaviour 
{
    public Text			m_txtGem;
    public Text			m_txtCoin;
    public GameObject[]	m_arrButtonBuyCoin;
    public Button		m_buAddGem;

	// Use this for initialization
	void Start () 
    {
        // Indices 0 to 3 are hard-wired, so the array needs at least four entries or Start throws
        // here.
        m_arrButtonBuyCoin[0].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(()=>
            {
                ButtonBuyCoin(0);
            });

        m_arrButtonBuyCoin[1].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(()=>
            {
                ButtonBuyCoin(1);
            });

        m_arrButtonBuyCoin[2].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(()=>
            {
                ButtonBuyCoin(2);
            });

        m_arrButtonBuyCoin[3].transform.GetChild(2).GetComponent<Button>().onClick.AddListener(()=>
            {
                ButtonBuyCoin(3);
            });
        m_buAddGem.onClick.AddListener(()=>
            {
                ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
            });

        // If the configured list and the offer array differ in length, the labels are left
        // unfilled. The listeners above are already attached, so clicks still index the list by
        // button position.
        if(TheGameDataManager.Instance.LIST_SHOP_COIN.Count != m_arrButtonBuyCoin.Length)
        {
            Debug.Log("Xem lai so luong button vaf list coin config, chung ko bang nhau!");
            return;
        }

        for(int i=0; i<TheGameDataManager.Instance.LIST_SHOP_COIN.Count; i++)
        {
            m_arrButtonBuyCoin[i].transform.GetChild(0).GetComponent<Text>().text = TheGameDataManager.Instance.LIST_SHOP_COIN[i].iAddCoin.ToString() + " Coins";
            m_arrButtonBuyCoin[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = TheGameDataManager.Instance.LIST_SHOP_COIN[i].iGemPrice.ToString();

            // Font sizes are integer fractions of screen width: a 1080-pixel-wide screen gives
            // 1080/30 = 36 here, and 1080/60 = 18 for the child 3 text.
            m_arrButtonBuyCoin[i].transform.GetChild(0).GetComponent<Text>().fontSize = Screen.width/30;
            m_arrButtonBuyCoin[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().fontSize = Screen.width/30;
            // The try block lets offers that have no child 3, or no Text under it, skip this
            // resize.
            try
            {
                m_arrButtonBuyCoin[i].transform.GetChild(3).GetComponentInChildren<Text>().fontSize = Screen.width/60;
            }
            catch(System.Exception)
            {
                
            }
        }

    }

    void OnEnable()
    {
        if( TheGameStatusManager.Instance != null )
            TheGameStatusManager.Instance.ShowPopUpState();
        
        ShowTxtCoinAndGem();
        TheAdmobManager.Instance.ShowBanner();
    }

    void OnDisable()
    {
        if( TheGameStatusManager.Instance != null )
            TheGameStatusManager.Instance.HidePopUpState();
        
        if(ThePlayerSavingData.Instance != null)
            ThePlayerSavingData.Instance.SAVE_DATA();

        TheAdmobManager.Instance.HideBanner();
    }

    /// <summary>
    /// Reads both totals fresh from the player manager on each call, so it can be called again
    /// after any balance change.
    /// </summary>
    public void ShowTxtCoinAndGem()
    {
        m_txtGem.text	= ThePlayerManager.Instance.iMyGem.ToString();
        m_txtCoin.text	= ThePlayerManager.Instance.iMyCoin.ToString();
    }

    void ButtonBuyCoin(int pIndex)
    {
        int iCoin = TheGameDataManager.Instance.LIST_SHOP_COIN[pIndex].iAddCoin;
        int	iGem  = TheGameDataManager.Instance.LIST_SHOP_COIN[pIndex].iGemPrice;
        // The gem balance must be at least the price. For example, with 50 gems an offer priced 50
        // goes through and leaves 0, while one priced 51 opens the note popup instead.
        if(ThePlayerManager.Instance.iMyGem >= iGem)
        {
            TheAudioManager.So_Instance.Sound_AddCoinTower();
            ThePlayerManager.Instance.iMyGem  	-= iGem;
            ThePlayerManager.Instance.iMyCoin  	+= iCoin;
            ShowTxtCoinAndGem();
            // Updates the gameplay coin display as well as this panel's totals.
            Main_GamePlay.Instance.ShowTextCoin();
            // Switching the offer off and on again re-runs any enable-driven behaviour on that
            // object.
            m_arrButtonBuyCoin[pIndex].SetActive(false);
            m_arrButtonBuyCoin[pIndex].SetActive(true);

            // The analytics label carries the coin amount of the offer bought.
            GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.Ads , "BUY: " +iCoin+ " Coins" , string.Empty, 0L);
        }
        else
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            ThePopUpManager.Instance.Show_PopUp_Note();
            // The note popup is shown first, then given its note type and message through its
            // Screen_Note component.
            ThePopUpManager.Instance.POPUP_NOTE.GetComponent<Screen_Note>().SetNote(Screen_Note.NOTE.NoteEnoughtGem, "Not enought gem! Get gems now?");
        }
    }

    public void ButtonClose()
    {
        TheAudioManager.So_Instance.Sound_Button_Back();
        gameObject.SetActive(false);
    }
}
