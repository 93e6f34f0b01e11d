/*
 * Runs the panel for a selected tower: it shows the tower's name, stats and prices, and handles
 * selling and upgrading. m_objTowerWasChoosed must be set before the panel is enabled, since
 * OnEnable reads it at once. While open, the panel adds one entry to the in-game popup list, turns
 * on the tower's circle and points an arrow at it; OnDisable undoes these and hides the info box.
 * Selling refunds the sell price and puts a build spot back where the tower stood.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertiesPlayer : MonoBehaviour {
	public GameObject m_objTowerWasChoosed;

	public Text m_txtSell;
	public Text m_txtUpgrade;
	public Text m_txtTowerName;
	public Text m_txtTowerContent;


	void Start()
	{
		// Font sizes follow screen width; at 900 px wide this gives 20 and 15.
		m_txtSell.fontSize = Screen.width / 45;
		m_txtUpgrade.fontSize = Screen.width / 45;
		m_txtTowerName.fontSize = Screen.width / 45;
		m_txtTowerContent.fontSize = Screen.width / 60;
	}

	public void Button_Sell()
	{
		ThePlayerManager.Instance.iMyCoin += m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_iPriceSell;
		Main_GamePlay.Instance.ShowTextCoin ();
		// A fresh build spot goes where the sold tower stood, so the spot can be built on again.
		Instantiate (Main_GamePlay.Instance.m_objPrefabPosToBildTower,
		             m_objTowerWasChoosed.transform.position, Quaternion.identity);
		m_objTowerWasChoosed.SetActive (false);
		m_objTowerWasChoosed = null;
		gameObject.SetActive (false);
		TheAudioManager.So_Instance.Sound_Sell ();
	}

	public void Button_Upgrade()
	{
		// Three cases: too few coins opens the get-coins note, a level below Level_7 upgrades, and
		// Level_7 only greys the button.
		if(ThePlayerManager.Instance.iMyCoin < m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_iPriceUpgrade)
		{
			ThePopUpManager.Instance.Show_PopUp_Note();
			ThePopUpManager.Instance.POPUP_NOTE.GetComponent<Screen_Note>().SetNote(Screen_Note.NOTE.NotEnoughtCoin,
			                                                                       "Not enought coin! Get coins now?");
		}else if(m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_eTowerLevel < TheTowerConfig.TOWER_LEVEL.Level_7)
		{
			// The level is raised before TowerUpgrade runs, so the upgrade works from the new
			// level.
			m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_eTowerLevel ++;
			m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().TowerUpgrade ();
			ThePlayerManager.Instance.iMyCoin -= m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_iPriceUpgrade;
			Main_GamePlay.Instance.ShowTextCoin();
			ShowTowerInfo();
			TheAudioManager.So_Instance.Sound_Upgrade ();
			m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().ShowEffectUpLevel();
		}else{
			m_txtUpgrade.transform.parent.GetComponent<Image>().color = Color.gray;
			m_txtUpgrade.color = Color.gray;
			m_txtUpgrade.transform.parent.parent.GetComponent<Image>().color = Color.gray;
			TheAudioManager.So_Instance.Sound_Button_Back();
		}
	}
	void OnEnable()
	{
		ShowTowerInfo ();

		// The button and its two parent images go grey at Level_7 and white below it.
		if(m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_eTowerLevel == TheTowerConfig.TOWER_LEVEL.Level_7)
		{
			m_txtUpgrade.transform.parent.GetComponent<Image>().color = Color.gray;
			m_txtUpgrade.color = Color.gray;
			m_txtUpgrade.transform.parent.parent.GetComponent<Image>().color = Color.gray;
		}else
		{
			m_txtUpgrade.transform.parent.GetComponent<Image>().color = Color.white;
			m_txtUpgrade.color = Color.white;
			m_txtUpgrade.transform.parent.parent.GetComponent<Image>().color = Color.white;
		}

		m_txtSell.text = m_objTowerWasChoosed.GetComponent<TheTowerMainCode> ().m_iPriceSell.ToString ();
		m_txtUpgrade.text = m_objTowerWasChoosed.GetComponent<TheTowerMainCode> ().m_iPriceUpgrade.ToString ();

		if(ThePopUpInGameplayManager.Instance)
		{
			// One true is added here and one removed in OnDisable, so the list's count tracks how
			// many popups are open.
			ThePopUpInGameplayManager.Instance.m_ListShowingPopUp.Add(true);
		}
		if(m_objTowerWasChoosed)
		{
			m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().TurnOnCircle();
		}
		if(m_objTowerWasChoosed)
		{
			m_txtTowerName.text = m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_TowerName;
			m_txtTowerContent.text = m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_TowerInfo;
		}

		Main_GamePlay.Instance.ArrowPointOn (m_objTowerWasChoosed.transform.position,1f);
	}
	void OnDisable()
	{
		if(ThePopUpInGameplayManager.Instance)
		{
			ThePopUpInGameplayManager.Instance.m_ListShowingPopUp.Remove(true);
		}
		
		Main_GamePlay.Instance.ArrowPointOff ();
		
		if(m_objTowerWasChoosed)
		{
			m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().TurnOffCircle();	
		}
		Main_GamePlay.Instance.ArrowPointOff();
		Main_GamePlay.Instance.m_objTowerInfo.SetActive (false);
	}

	private void ShowTowerInfo()
	{
		// Switching off then on reruns the info box's own enable handlers and refreshes it.
		Main_GamePlay.Instance.m_objTowerInfo.SetActive (false);
		Main_GamePlay.Instance.m_objTowerInfo.SetActive(true);
		TheTowerConfig.TOWER_TYPE eType = m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_eTowerType;
		switch(eType)
		{
		case TheTowerConfig.TOWER_TYPE.Coin:
			Main_GamePlay.Instance.m_objTowerInfo.transform.GetChild(0).GetComponent<Image>().sprite = Main_GamePlay.Instance.m_sprIconGold;
			break;
		default:
			Main_GamePlay.Instance.m_objTowerInfo.transform.GetChild(0).GetComponent<Image>().sprite = Main_GamePlay.Instance.m_sprIconDamage;
			break;
		}
		
		Main_GamePlay.Instance.m_objTowerInfo.transform.GetChild(2).GetComponent<Text>().text = m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_iDame.ToString();
		
		// The shot delay is rounded to two places, for example 1.234 shows as "1.23s".
		Main_GamePlay.Instance.m_objTowerInfo.transform.GetChild(3).GetComponent<Text>().text = System.Math.Round(m_objTowerWasChoosed.GetComponent<TheTowerMainCode>().m_fTimeDelayShot,2) + "s";
	}
}
