using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent holder of the full-screen popups, which are its children, so they survive scene
/// loads and any scene can open them.
/// </summary>
public class ThePopUpManager : MonoBehaviour 
{
	public static ThePopUpManager Instance;

	public GameObject POPUP_NOTE;
	public GameObject POPUP_IAP_GEM;
	public GameObject POP_SHOPSKILL;
	public GameObject POP_SHOP_COIN;
	public GameObject POP_MINILEVEL;
	public GameObject POP_SETTING;
	public GameObject POP_ABOUT;
	public GameObject POP_MAP;
	public GameObject POP_TUTORIAL;
	public GameObject POP_RATING;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += CloseAllPopUp;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= CloseAllPopUp;
	}

	/// <summary>
	/// The popups stay with this object across scene loads, so a new scene starts with all of them
	/// closed. A reset closes them before it removes the data, as some save when they close.
	/// </summary>
	public void CloseAllPopUp(Scene pScene = default(Scene), LoadSceneMode pMode = LoadSceneMode.Single)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	public void Show_PopUp_Setting()	{ ShowPopUp(POP_SETTING); }
	public void Show_PopUp_About()		{ ShowPopUp(POP_ABOUT); }
	public void Show_PopUp_IAP_Gem()	{ ShowPopUp(POPUP_IAP_GEM); }
	public void Show_PopUp_Map()		{ ShowPopUp(POP_MAP); }
	public void Show_PopUp_ShopSkill()	{ ShowPopUp(POP_SHOPSKILL); }
	public void Show_PopUp_MiniLevel()	{ ShowPopUp(POP_MINILEVEL); }
	public void Show_PopUp_Note()		{ ShowPopUp(POPUP_NOTE); }
	public void Show_PopUp_ShopCoin()	{ ShowPopUp(POP_SHOP_COIN); }
	public void Show_Tutorial()			{ ShowPopUp(POP_TUTORIAL); }
	public void Show_Rating()			{ ShowPopUp(POP_RATING); }

	public void ClosePopUp(GameObject pPopUp)
	{
		TheAudioManager.So_Instance.Sound_Button_Back();
		pPopUp.SetActive(false);
	}

	/// <summary>
	/// True while any of the popups is open.
	/// </summary>
	public bool ShowingPopup()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The popup opened last is drawn above the others.
	/// </summary>
	private void ShowPopUp(GameObject pPopUp)
	{
		TheAudioManager.So_Instance.Sound_Button_Click();
		pPopUp.SetActive(true);
		pPopUp.transform.SetAsLastSibling();
	}
}
