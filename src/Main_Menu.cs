/*
 * Runs the main menu: Start prepares the scene (analytics, screen timeout, an interstitial ad
 * outside gameplay, game name, a random cross-promotion image, start sound and sign-in status),
 * and every button is routed through SetFunctionButton, which tells them apart by reference and
 * plays a sound, opens a link, scene or popup, or signs in. The sign-in label and button are
 * updated the same way in Start and after a sign-in click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main_Menu : MonoBehaviour {

    public  Button                  m_buLike;
    public  Button                  m_buFacebook;
    public  Button                  m_buPlay;
    public  Button                  m_buHome;
    public  Button                  m_buSetting;
    public  Button                  m_buCredits;
    public  Button                  m_buEmail;
    public  Button                  m_buSignIn;      
    public  Text                    m_txtNameGame;
    public  Text                    m_txtUserName;
    public  Button                  m_buPromotion;
    public  AudioClip               m_auStartMenu;   

    void Start()
    {
        GoogleAnalyticsV4.instance.LogScreen("Menu");
        TheStringDefine.ScreenNerverSleep();

        // The interstitial is shown only when no Main_GamePlay instance is alive.
        if (!Main_GamePlay.Instance)
        {
            TheAdmobManager.Instance.ShowInterstitial();
        }

        ListenButton();

        // Time.timeScale is global and survives scene loads, so a time scale changed in an earlier
        // scene is reset to normal speed here.
        Time.timeScale = 1;

        m_txtNameGame.text = TheGameDataManager.Instance.SHOWING_NAME;       
        // LoadSpriteToImage reads m_iIndexToPromotion, so the random pick must come first.
        ThePromotionCross.Instance.RandowIndexAppToPromotion();
        ThePromotionCross.Instance.LoadSpriteToImage(m_buPromotion.GetComponent<Image>(), ThePromotionCross.Instance.m_iIndexToPromotion);
        TheAudioManager.So_Instance._PlayOneShot(m_auStartMenu,1.0f);

        // When already signed in, the sign-in button is hidden and the label greets the user by
        // name, or is cleared when the name is empty.
        if(ThePlayGoogle.Instance.m_bSignedId)
        {
            m_buSignIn.gameObject.SetActive(false);
            if(ThePlayGoogle.Instance.m_strNameUser != string.Empty)
            {
                m_txtUserName.text = " Welcome "+ThePlayGoogle.Instance.m_strNameUser+".";
            }
            else
            {
                m_txtUserName.text = string.Empty;
            }

        }
    }

    void ListenButton()
    {
        m_buLike.onClick.AddListener(delegate { SetFunctionButton(m_buLike); });
        m_buFacebook.onClick.AddListener(delegate { SetFunctionButton(m_buFacebook); });
        m_buPlay.onClick.AddListener(delegate { SetFunctionButton(m_buPlay); });
        m_buHome.onClick.AddListener(delegate { SetFunctionButton(m_buHome); });
        m_buSetting.onClick.AddListener(delegate { SetFunctionButton(m_buSetting); });
        m_buCredits.onClick.AddListener(delegate { SetFunctionButton(m_buCredits); });
        m_buEmail.onClick.AddListener(delegate { SetFunctionButton(m_buEmail); });
        m_buPromotion.onClick.AddListener(delegate { SetFunctionButton(m_buPromotion); });
        m_buSignIn.onClick.AddListener(delegate { SetFunctionButton(m_buSignIn); });
    }

    void SetFunctionButton(Button pButton)
    {
        // Each listener passes its own button, so this chain picks the action by reference.
        if(pButton == m_buLike)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenLink_LikeMe();            
        }
        else if(pButton == m_buFacebook)
        {
            // The Facebook button only plays the click sound.
            TheAudioManager.So_Instance.Sound_Button_Click();
        }
        else if( pButton == m_buPlay)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenScene_LevelSelection();
        }
        else if(pButton == m_buHome)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            TheStringDefine.OpenLink_Home();
        }
        else if(pButton == m_buSetting)
        {
            // Setting and Credits open their popups without a click sound here.
            ThePopUpManager.Instance.Show_PopUp_Setting();
        }
        else if(pButton == m_buCredits)
        {
            ThePopUpManager.Instance.Show_PopUp_About();
        }
        else if(pButton == m_buEmail)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            // The second argument is the game name in brackets followed by " :".
            TheStringDefine.SentEmail(TheStringDefine.PUBLISH_EMAIL, "[" + TheGameDataManager.Instance.SHOWING_NAME + "] :");
        }
        else if(pButton == m_buPromotion)
        {
            // The promotion link opens only while the button image is tinted white.
            if(pButton.image.color == Color.white)
            {
                TheAudioManager.So_Instance.Sound_Button_Click();
                GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.Screen_Menu, "PROMOTION", string.Empty,0);
                ThePromotionCross.Instance.OpenLinkPromotion();
            }
        }
        else if(pButton == m_buSignIn)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            ThePlayGoogle.Instance.SignIn();
            // The signed-in flag is checked right after SignIn returns; if it is still false, the
            // label and button stay as they were.
            if(ThePlayGoogle.Instance.m_bSignedId)
            {
                if(ThePlayGoogle.Instance.m_strNameUser != string.Empty)
                {
                    m_txtUserName.text = " Welcome "+ThePlayGoogle.Instance.m_strNameUser+".";
                }
                else
                {
                    m_txtUserName.text = string.Empty;
                }
                m_buSignIn.gameObject.SetActive(false);

            }

        }       
    }
}
