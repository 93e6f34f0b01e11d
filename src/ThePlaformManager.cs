/*
 * Configures the build for one platform and picks the startup logo. Awake copies store links,
 * contact text, ad unit IDs and in-app purchase product IDs into the static fields of
 * TheStringDefine and GameConfig. Start then sets Main_Logo's image to the sprite chosen by eLogo.
 */
using UnityEngine;
public class ThePlaformManager : MonoBehaviour 
{
	public Sprite m_sprSoldatiaStudio;
	public Sprite m_sprSyraTras;
	public enum PLATFORM
	{
		Android_TowerDefense_Freedom = 0,
		iOS_TowerDefense_Freedom
		
	}
	public enum LOGO
	{
		SoldatiaLogo = 0,
		SyraTras
	}
	public ThePlaformManager.PLATFORM ePlatform;
	public ThePlaformManager.LOGO eLogo;
	/// <summary>
	/// Running in Awake puts these static values in place before any Start in the same scene reads
	/// them.
	/// </summary>
	void Awake()
	{
		SetPlatform();
	}
	void Start()
	{
		switch (eLogo) {
		case ThePlaformManager.LOGO.SoldatiaLogo :
			Main_Logo.Instance.m_imaLogo.sprite = m_sprSoldatiaStudio;
			break;
        case ThePlaformManager.LOGO.SyraTras : 
			Main_Logo.Instance.m_imaLogo.sprite = m_sprSyraTras;
			break;
		}
	}
	void SetPlatform()
	{
		// Only the Android case assigns values. Both cases log the platform name.
		switch (ePlatform) {
		case ThePlaformManager.PLATFORM.Android_TowerDefense_Freedom : 
			TheStringDefine.LINK_HOME = @"https://play.google.com/store/apps/developer?id=Example+Studio";
			TheStringDefine.LINK_LIKE_GAME = @"https://play.google.com/store/apps/details?id=com.example.lorddefense";
			TheStringDefine.PUBLISH_EMAIL = "support@studio.example";
			TheStringDefine.PUBLISH_NAME = "Example Studio";
			TheStringDefine.GAME_BY = "Game by Example Author";
			GameConfig.ID_ADMOB_BANNER = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
			GameConfig.ID_ADMOB_INTERSTITIAL = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
			GameConfig.ID_ADMOB_REWARDED_VIDEO = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
			TheStringDefine.ID_IAP_GEM_PACK_1 = "com.example.lorddefense.pack_1";
			TheStringDefine.ID_IAP_GEM_PACK_2 = "com.example.lorddefense.pack_2";
			TheStringDefine.ID_IAP_GEM_PACK_3 = "com.example.lorddefense.pack_3";
			TheStringDefine.ID_IAP_GEM_PACK_4 = "com.example.lorddefense.pack_4";
			TheStringDefine.ID_IAP_GEM_PACK_5 = "com.example.lorddefense.pack_5";
			
			TheStringDefine.ID_IAP_GEM_HERO_ARROW = "com.example.lorddefense.hero.arrow";
			TheStringDefine.ID_IAP_GEM_HERO_FIGHTER = "com.example.lorddefense.hero.fight";
			TheStringDefine.ID_IAP_GEM_HERO_MAGIC = "com.example.lorddefense.hero.magic";
			TheStringDefine.ID_IAP_GEM_HERO_VIKING = "com.example.lorddefense.hero.viking";
			
			Debug.Log("GAME: " + ePlatform.ToString());
			break;
		// The iOS case leaves every static field unchanged.
		case ThePlaformManager.PLATFORM.iOS_TowerDefense_Freedom : 
			Debug.Log("GAME: " + ePlatform.ToString());
			break;
		}
	}
}
