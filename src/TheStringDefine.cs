/*
 * Holds named string constants for tab inputs, scene names and in-app purchase IDs, plus static
 * helpers that load scenes, open URLs, keep the screen awake and start an email. All members are
 * static, so callers use the class name without an instance. Each OpenScene_ wrapper passes one
 * scene constant to SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TheStringDefine : MonoBehaviour {
	// input name for tab game
	public const string TAB_ENEMY="isEnemy";
	public const string TAB_PLAYER="isPlayer";
	public const string TAB_LEVEL="isLevel";

	public const string TAB_HERO="isHero";
	public const string TAB_BACKGROUND="isBackground";
	public const string TAB_PATH="isPath";
	public const string TAB_BUILDING_POS="isBuildingPos";
	public const string TAB_UI="isUI";

	// scene
	public const string SCENE_MENU="Menu";
	public const string SCENE_LEVEL_SELECTION="LevelSelection";
	public const string SCENE_GAMEPLAY="Gameplay";
	public const string SCENE_LOADING="Loading";
	public const string SCENE_HERO_ROOM="HeroRoom";
	public const string SCENE_SLASH="Slash";
	public const string SCENE_TOWER_INFO="TowerInfo";


	// String file data
	public static string LINK_STOGE_DATA = Application.persistentDataPath + "/Data.dat";
	public static string ID_IAP_GEM_PACK_1="";
	public static string ID_IAP_GEM_PACK_2="";
	public static string ID_IAP_GEM_PACK_3="";
	public static string ID_IAP_GEM_PACK_4="";
	public static string ID_IAP_GEM_PACK_5="";

	public static string ID_IAP_GEM_HERO_MAGIC = "";
	public static string ID_IAP_GEM_HERO_VIKING = "";
	public static string ID_IAP_GEM_HERO_FIGHTER ="";
	public static string ID_IAP_GEM_HERO_ARROW = "";

	/// <summary>
	/// LoadScene replaces the current scenes and loads by name, and a name missing from the build
	/// settings fails at load time.
	/// </summary>
	public static void OpenScene(string _nameScene)
	{
		SceneManager.LoadScene (_nameScene);
	}

	public static void OpenScene_Menu()
	{
		OpenScene (SCENE_MENU);
	}

	public static void OpenScene_Gameplay()
	{
		OpenScene (SCENE_GAMEPLAY);
	}

	public static void OpenScene_LevelSelection()
	{
		OpenScene (SCENE_LEVEL_SELECTION);
	}

	public static void OpenScene_Loading()
	{
		OpenScene (SCENE_LOADING);
	}

	public static void OpenScene_HeroRoom()
	{
		OpenScene (SCENE_HERO_ROOM);
	}

	public static void OpenScene_Slash()
	{
		OpenScene (SCENE_SLASH);
	}

	public static void OpenScene_TowerInfo()
	{
		OpenScene (SCENE_TOWER_INFO);
	}


	/// <summary>
	/// These link and publisher fields have no initializer, so they stay null until assigned.
	/// </summary>
	public static  string LINK_LIKE_GAME;
	public static  string LINK_HOME;
	public static  string PUBLISH_EMAIL;
	public static  string PUBLISH_NAME;
	public static  string GAME_BY;

	public static void OpenLink_LikeMe()
	{
		GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.EVENT_BUTTON, "OPENED LIKE ME", "",0);
		Application.OpenURL (LINK_LIKE_GAME);
	}
	public static void OpenLink(string _link)
	{
		Application.OpenURL (_link);
	}
	public static void OpenLink_Home()
	{
		Application.OpenURL (LINK_HOME);
	}
	/// <summary>
	/// True only when the active scene's name matches exactly, case included.
	/// </summary>
	public static bool isLoadedScene(string nameScene)
	{
		if (SceneManager.GetActiveScene ().name == nameScene) 
		{
			return true;
		}
		return false;
	}
 
	public static void ScreenNerverSleep()
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Logs an analytics event first, then hands a mailto URL with the subject appended to the OS
	/// through OpenURL.
	/// </summary>
	public static void SentEmail(string pEmailAdd , string pTitle)
	{
		GoogleAnalyticsV4.instance._SentEvent(GoogleAnalyticsV4.EVENT.EVENT_SEND_MAIL, "SEND MAIL", "",0);
		Application.OpenURL("mailto:"+pEmailAdd+"?subject="+pTitle);
	}
}
