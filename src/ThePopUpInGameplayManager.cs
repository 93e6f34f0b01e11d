using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's own popups: a build popup and a tower panel on each side of the screen. Only one of
/// them shows at a time.
/// </summary>
public class ThePopUpInGameplayManager : MonoBehaviour 
{
	public static ThePopUpInGameplayManager Instance;

	public GameObject PopUp_BuildingPlayer_Left;
	public GameObject PopUp_BuildingPlayer_Right;
	public GameObject PopUp_Properties_Left;
	public GameObject PopUp_Properties_Right;

	// One entry for each open tower panel, added and removed by PropertiesPlayer.
	public List<bool> m_ListShowingPopUp = new List<bool>();

	void Awake()
	{
		Instance = this;
	}

	public void Show_PopUpBuildingPlayer_Left()
	{
		ShowPopUp(PopUp_BuildingPlayer_Left);
	}

	public void Show_PopUpBuildingPlayer_Right()
	{
		ShowPopUp(PopUp_BuildingPlayer_Right);
	}

	/// <summary>
	/// The tower is handed to the panel before it is enabled, because its OnEnable reads it.
	/// </summary>
	public void Show_PopUpProperties_Left(GameObject pTower)
	{
		TurnOffAllPopUp();
		PopUp_Properties_Left.GetComponent<PropertiesPlayer>().m_objTowerWasChoosed = pTower;
		PopUp_Properties_Left.SetActive(true);
	}

	public void Show_PopUpProperties_Right(GameObject pTower)
	{
		TurnOffAllPopUp();
		PopUp_Properties_Right.GetComponent<PropertiesPlayer>().m_objTowerWasChoosed = pTower;
		PopUp_Properties_Right.SetActive(true);
	}

	/// <summary>
	/// The open popup, or null when none is open.
	/// </summary>
	public GameObject PopUpisShowing()
	{
		GameObject[] arrPopUp = { PopUp_BuildingPlayer_Left, PopUp_BuildingPlayer_Right, PopUp_Properties_Left, PopUp_Properties_Right };
		for (int i = 0; i < arrPopUp.Length; i++)
		{
			if (arrPopUp[i].activeSelf)
			{
				return arrPopUp[i];
			}
		}
		return null;
	}

	public void TurnOffAllPopUp()
	{
		PopUp_BuildingPlayer_Left.SetActive(false);
		PopUp_BuildingPlayer_Right.SetActive(false);
		PopUp_Properties_Left.SetActive(false);
		PopUp_Properties_Right.SetActive(false);
	}

	/// <summary>
	/// Also returns the chosen build spot to its off sprite.
	/// </summary>
	public void TurnOffPopUp()
	{
		TurnOffAllPopUp();
		GameObject pPos = Main_GamePlay.Instance.m_objPosWasChooseToBildTower;
		if (pPos)
		{
			pPos.GetComponent<SpriteRenderer>().sprite = Main_GamePlay.Instance.m_sprBuildindPosOff;
		}
	}

	private void ShowPopUp(GameObject pPopUp)
	{
		TurnOffAllPopUp();
		pPopUp.SetActive(true);
	}
}
