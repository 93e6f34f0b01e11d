/*
 * Rating prompt. Five star buttons recolor the row and Close hides the popup. The never-see button
 * stores a flag under ThePlayerSavingData.LOCK_TICK and hides it. The rating button logs an
 * analytics event and opens the game's link. Showing the prompt plays a click and moves it to the
 * front.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Rating : MonoBehaviour {

    public Button[] m_arrButtonStar;
    public Button m_buNeverSee;
    public Button m_buClose;
    public Button m_buRating;
    void Start()
    {
        // The bindings use fixed indices 0 to 4, so m_arrButtonStar needs at least five entries.
        m_arrButtonStar[0].onClick.AddListener(() => { ButtonStar(0); });
        m_arrButtonStar[1].onClick.AddListener(() => { ButtonStar(1); });
        m_arrButtonStar[2].onClick.AddListener(() => { ButtonStar(2); });
        m_arrButtonStar[3].onClick.AddListener(() => { ButtonStar(3); });
        m_arrButtonStar[4].onClick.AddListener(() => { ButtonStar(4); });

        ListenButton();
    }

    /// <summary>
    /// Stars from pIndex upward turn white and those before it gray: pressing index 2 grays stars 0
    /// and 1 and turns stars 2 to 4 white.
    /// </summary>
    void ButtonStar(int pIndex)
    {
        for (int i = 0; i < m_arrButtonStar.Length; i++)
        {
            if (i > pIndex - 1)
            {
                m_arrButtonStar[i].image.color = Color.white;
            }
            else
            {
                m_arrButtonStar[i].image.color = Color.gray;
            }
        }
    }


    #region private func

    void ListenButton()
    {
        m_buClose.onClick.AddListener(() => { SetButton(m_buClose); });
        m_buNeverSee.onClick.AddListener(() => { SetButton(m_buNeverSee); });
        m_buRating.onClick.AddListener(() => { SetButton(m_buRating); });
    }

    void SetButton(Button pButton)
    {
        if (pButton == m_buClose)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            gameObject.SetActive(false);
        }
        else if (pButton == m_buNeverSee)
        {
            TheAudioManager.So_Instance.Sound_Button_Click();
            PlayerPrefs.SetString(ThePlayerSavingData.LOCK_TICK, "yes");
            gameObject.SetActive(false);
        }
        else if (pButton == m_buRating)
        {
            #region Google Analytics
            GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.EVENT_10, "LINK: " + TheStringDefine.LINK_LIKE_GAME);
            #endregion
            TheAudioManager.So_Instance.Sound_Button_Click();
            // The rating button leaves the popup open.
            TheStringDefine.OpenLink_LikeMe();
        }
    }
    #endregion

    void OnEnable()
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        transform.SetAsLastSibling();
    }
}
