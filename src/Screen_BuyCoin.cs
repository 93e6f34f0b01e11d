/*
 * Runs the gem shop popup. Start sizes the grid from the screen, fills each purchase button's gem
 * label and price from the gem config by index, and binds the five purchase buttons and the
 * free-gem button to the purchase and rewarded-video managers. When the popup closes, it asks each
 * screen that may be loaded to redraw its gem or coin text, then saves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Screen buy gem
/// <remarks>More GEM</remarks>
/// </summary>
public class Screen_BuyCoin : MonoBehaviour
{
    void Start()
    {
        m_tranButtonShopResize.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 1.5f, Screen.height * 0.8f);
        m_tranButtonShopResize.GetComponent<GridLayoutGroup>().cellSize = new Vector2(Screen.width * 0.25f, Screen.height * 0.55f);
        // Sizes follow the screen: at 1920x1080 the grid cell is 480x594 and the gap is 48. The
        // gap is a tenth of the cell width read back from the line above, so those two lines must
        // stay in this order.
        m_tranButtonShopResize.GetComponent<GridLayoutGroup>().spacing = new Vector2(m_tranButtonShopResize.GetComponent<GridLayoutGroup>().cellSize.x * 0.1f, 0);

        #region Gem Config
        // Labels are filled only when both lists have equal length; otherwise a log line is
        // written and the buttons keep their prefab text.
        if (TheGameDataManager.Instance.LIST_IAP_GEM_CONFIG.Count != LIST_BUTTON_IAP.Count)
        {
            Debug.Log("LET CHECK NUMBER OF LIST GEM AND LIST BUTTON");
        }
        else
        {
            for (int i = 0; i < LIST_BUTTON_IAP.Count; i++)
            {
                LIST_BUTTON_IAP[i].transform.GetChild(0).GetComponent<Text>().text = TheGameDataManager.Instance.LIST_IAP_GEM_CONFIG[i].iGem + " GEMS";
                LIST_BUTTON_IAP[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "$ " + TheGameDataManager.Instance.LIST_IAP_GEM_CONFIG[i].fDollarPrice;

                // Font sizes use integer division of the screen width: 1920 / 40 gives 48 for the
                // gem label and 1920 / 30 gives 64 for the price.
                LIST_BUTTON_IAP[i].transform.GetChild(0).GetComponent<Text>().fontSize = Screen.width / 40;
                LIST_BUTTON_IAP[i].transform.GetChild(2).GetChild(0).GetComponent<Text>().fontSize = Screen.width / 30;

                if (LIST_BUTTON_IAP[i].transform.GetChild(3))
                {
                    LIST_BUTTON_IAP[i].transform.GetChild(3).GetChild(0).GetComponent<Text>().fontSize = Screen.width / 45;  
                }
            }
        }
        #endregion

        // Button i buys pack i+1, and these bindings run even when the label step above was
        // skipped.
        LIST_BUTTON_IAP[0].onClick.AddListener(() => { TheIAPManager.Instance.Buy_Coin_1(); });
        LIST_BUTTON_IAP[1].onClick.AddListener(() => { TheIAPManager.Instance.Buy_Coin_2(); });
        LIST_BUTTON_IAP[2].onClick.AddListener(() => { TheIAPManager.Instance.Buy_Coin_3(); });
        LIST_BUTTON_IAP[3].onClick.AddListener(() => { TheIAPManager.Instance.Buy_Coin_4(); });
        LIST_BUTTON_IAP[4].onClick.AddListener(() => { TheIAPManager.Instance.Buy_Coin_5(); });

        m_buFreeGem.onClick.AddListener(() => { TheAdmobManager.Instance.ShowRewarVideo(); });
        m_buFreeGem.GetComponentInChildren<Text>().text = "+" + TheGameDataManager.Instance.GEM_FREE_REWARDED_VIDEO+"\n GEMS";
    }

    #region Set Function Button
    void SetFunctionButtonIAP(Button pButton)
    {
        for (int i = 0; i < LIST_BUTTON_IAP.Count; i++)
        {
            if (pButton == LIST_BUTTON_IAP[i])
            {
                // Adds the gems of the config entry at the button's position, saves, and stops at
                // the first match. A button that matches no entry adds nothing, but the sound and
                // text refresh below still run.
                ThePlayerManager.Instance.iMyGem += TheGameDataManager.Instance.LIST_IAP_GEM_CONFIG[i].iGem;

                if (ThePlayerSavingData.Instance)
                {
                    ThePlayerSavingData.Instance.SAVE_DATA();
                }
               

                break;
            }
        }

        TheAudioManager.So_Instance.Sound_AddCoinTower();
        m_txtUserGem.text = ThePlayerManager.Instance.iMyGem.ToString();

        try
        {
            Main_LevelSelection.Instance.ShowTextPlayerGem();
        }
        catch
        {
        }
    }
    #endregion

    public void Button_Close()
    {
        TheAudioManager.So_Instance.Sound_Button_Back();
        gameObject.SetActive(false);
    }

    public void ShowGem()
    {
        m_txtUserGem.text = ThePlayerManager.Instance.iMyGem.ToString();
    }
    void OnEnable()
    {
        ShowGem();
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Each refresh has its own try/catch, so an exception from one, such as a screen absent from
    /// the current scene, does not stop the others or the save at the end.
    /// </summary>
    void OnDisable()
    {
        #region Call Show Gem
        //In Map
        try
        {
            Main_LevelSelection.Instance.ShowTextPlayerGem();
        }
        catch
        {

        }

        //In Base
        try
        {
            Main_HeroesRoom.Instance.ShowGem();
        }
        catch
        {

        }

        //In gamePlay
        try
        {
            Main_GamePlay.Instance.ShowTextCoin();
        }
        catch
        {

        }

        //Shop Skill
        try
        {
            ThePopUpManager.Instance.POP_SHOPSKILL.GetComponent<Screen_ShopSub>().ShowGem();
        }
        catch
        {

        }

        //In Shop item
        try
        {
            ThePopUpManager.Instance.POP_SHOP_COIN.GetComponent<Screen_ShopCoin>().ShowTxtCoinAndGem();
        }
        catch
        {

        }

        //in Base Info tower
        try
        {
            Main_TowerInfo.Instance.ShowGem();
        }
        catch
        {

        }
        #endregion

        if (ThePlayerSavingData.Instance)
        {   //save Game
            ThePlayerSavingData.Instance.SAVE_DATA();

        }
        
    }

    #region Button in Shop UI
    public Text m_txtUserGem;
    public Transform m_tranButtonShopResize;
    /// <summary>
    /// Read by position against LIST_IAP_GEM_CONFIG. Start binds indices 0 to 4, so at least five
    /// buttons are needed.
    /// </summary>
    public List<Button> LIST_BUTTON_IAP;   //Order Ascending
    public Button m_buFreeGem;
    #endregion
}
