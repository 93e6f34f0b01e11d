/*
 * Victory panel that, on enable, rates the win at one to three stars from the player's remaining
 * hearts. It then awards gems for that rating, records the stars and sends an analytics event. A
 * coroutine reveals the stars one by one, shows the gem gift, plays an interstitial ad and may
 * open the rating popup. The buttons close the panel or load the menu or level selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Screen_Victory : MonoBehaviour 
{
	public GameObject[] m_arrStar;
	public Text			m_txtGemGift;
	/// <summary>
	/// OnEnable computes its own star count and does not read this field.
	/// </summary>
	public int			m_iStar			= 2;

    public void Button_Close()
	{
		TheAudioManager.So_Instance.Sound_Button_Back();

		gameObject.SetActive(false);
	}

	public void Button_Menu()
	{
		TheAudioManager.So_Instance.Sound_Button_Click();

		TheStringDefine.OpenScene_Menu();
	}

	public void Button_Next()
	{
		TheAudioManager.So_Instance.Sound_Button_Click();

		TheStringDefine.OpenScene_LevelSelection();
	}

	int	SetStar()
	{
		// Both thresholds are fractions of maximum blood, truncated to int, and the 1-star test
		// runs first. For example, with a maximum of 20 and fractions of 0.3 and 0.8, hearts up to
		// 6 give 1 star, 16 or more give 3, and 7 to 15 give 2.
		if(ThePlayerManager.Instance.iHeart <= (int)(GameConfig.MAX_BLOOD_OF_PLAYER*GameConfig.PERCENT_1_STARS))
		{
			Debug.Log("STAR: " + (int)(GameConfig.MAX_BLOOD_OF_PLAYER*GameConfig.PERCENT_1_STARS));
			return 1;
		}
		if(ThePlayerManager.Instance.iHeart >= (int)(GameConfig.MAX_BLOOD_OF_PLAYER*GameConfig.PERCENT_3_STARS))
		{
			Debug.Log("STAR: " + (int)(GameConfig.MAX_BLOOD_OF_PLAYER*GameConfig.PERCENT_3_STARS));
			return 3;
		}
		return 2;
	}

	IEnumerator IE_ShowStar(int pStar)
	{
		yield return new WaitForSeconds(0.5f);
		// Only the first pStar stars are revealed, 0.4 s apart. After one further second, the last
		// element of the array is activated whatever the star count.
		for(int i=0; i<m_arrStar.Length; i++)
		{
			if( i < pStar)
			{
				yield return new WaitForSeconds(0.4f);
				TheAudioManager.So_Instance.Sound_Star(i);
				m_arrStar[i].SetActive(true);
			}
		}
		yield return new WaitForSeconds(1.0f);
		m_arrStar[m_arrStar.Length-1].SetActive(true);

        m_txtGemGift.text = "  " + iGemGift(pStar).ToString();
		
		TheAudioManager.So_Instance.Sound_Coin();

		yield return new WaitForSeconds(0.5f);
		TheAdmobManager.Instance.ShowInterstitial ();

        // The rating popup needs a positive, even level at mini-level 1 and no saved opt-out. For
        // example, level 4-1 qualifies, while 3-1 and 4-2 do not.
        if( ThePlayerManager.Instance.iLevelCurrent > 0 && ThePlayerManager.Instance.iLevelCurrent % 2 == 0 
            && ThePlayerManager.Instance.iMiniLevel == 1 && ! ThePlayerSavingData.Instance.bNeverShowRating())
        {
            ThePopUpManager.Instance.Show_Rating();
        }
	}

	void OnEnable()
	{
        // WaitForSeconds uses scaled time, so resetting the time scale to 1 lets the coroutine
        // advance even if time had been stopped.
        Time.timeScale = 1 ;

		int tempStar = SetStar();
		StartCoroutine(IE_ShowStar(tempStar));

		// The gem gift is added before the analytics string is built, so the logged gem total
		// includes it.
		ThePlayerManager.Instance.iPercentDifficut		+= ThePlayerManager.Instance.iHeSoKhoHon;
        ThePlayerManager.Instance.m_iNumOfLoser          = 0;
		ThePlayerManager.Instance.iMyGem				+= iGemGift(tempStar);

		ThePlayerSavingData.Instance.AddStar(tempStar);

		TheAudioManager.So_Instance.Sound_Winner();

        string levelName        = "Level: " + ThePlayerManager.Instance.iLevelCurrent + 
                                    "-" + ThePlayerManager.Instance.iMiniLevel;
        string strGems          = "| Gems: " + ThePlayerManager.Instance.iMyGem;

        GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.WinLevel ,  levelName + strGems + " |Star: " + tempStar.ToString() , string.Empty, 0L);
	}
		
	/// <summary>
	/// Any star count other than 1, 2 or 3 gives no gems.
	/// </summary>
	int iGemGift(int pStars)
	{
		switch(pStars)
		{
			case 3:
				return TheLevel.Instance.m_iGiftGem3Stars;
			case 2:
				return TheLevel.Instance.m_iGiftGem2Stars;
			case 1:
				return TheLevel.Instance.m_iGiftGem1Stars;
		}
		return 0;
	}
}
