/*
 * For the chosen world, numbers each level button and grades it from three saved star lists. It
 * adds earned stars to Main_LevelSelection's running total and writes the total-star text. Start
 * first widens the map to 1.4 screen widths, then picks the lists that match m_eWorld
 * (FREEZE_LANDS uses the RIVER lists) and finally scrolls to the left edge.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheWorldSelection : MonoBehaviour 
{
	public ThePlayerManager.MY_WORLD	m_eWorld;

	public Transform m_LevelGroup;
	public Transform m_MapSize;

	public int m_iTotalPlayerStar;
	public int m_iTotalStarOfWorld;

	public GameObject m_objLevelRay;

	void Start () 
	{
		m_MapSize.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Screen.width * 1.4f, Screen.height);

		switch (m_eWorld) {
		case ThePlayerManager.MY_WORLD.GRASS_LANDS:  
			LoadStarToButtonLevel (
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1,
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_2,
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_3
			);

			break;

		case ThePlayerManager.MY_WORLD.SNOW_LANDS:
			
			LoadStarToButtonLevel (
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_1,
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_2,
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_3
			);

			break;

		case ThePlayerManager.MY_WORLD.FREEZE_LANDS:
			
			LoadStarToButtonLevel (
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_RIVER_1,
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_RIVER_2,
				ThePlayerSavingData.Instance.LIST_STAR_WORLD_RIVER_3
			);

			break;
		}

		// Three stars per child of the level group, hidden children included; for example, 12
		// children give 36.
		m_iTotalStarOfWorld = 3 * m_LevelGroup.childCount;

		if (gameObject.activeInHierarchy) {
			Main_LevelSelection.Instance.m_txtTotalStar.text = m_iTotalPlayerStar + "/" + m_iTotalStarOfWorld;
		}

		m_MapSize.transform.SetSiblingIndex (0);

		// Zero is the leftmost scroll position, so the map opens at its start.
		m_MapSize.parent.GetComponent<ScrollRect> ().horizontalNormalizedPosition = 0f;

		// Overwrites the text with the shared running total. LoadStarToButtonLevel only adds to
		// that total; nothing here resets it.
		Main_LevelSelection.Instance.m_txtTotalStar.text = Main_LevelSelection.Instance.m_iTotalStar + "/" + (m_LevelGroup.childCount * 3);
	}

	private void LoadStarToButtonLevel (
		System.Collections.Generic.List<int> pStarList_1, 
		System.Collections.Generic.List<int> pStarList_2, 
		System.Collections.Generic.List<int> pStarList_3
	)
	{
		for (int i = 0; i < m_LevelGroup.childCount; i++) {
		
			// Each button receives its zero-based position as its level index.
			m_LevelGroup.GetChild (i).GetComponent<ButtonLevel> ().m_iIndexLevel = i;
			
			// A button stays visible while i is at most every list's Count, so one button past the
			// shortest list remains; with lists of length 4, indices 0 to 4 show and 5 onward are
			// hidden.
			if (i <= pStarList_1.Count && i <= pStarList_2.Count && i <= pStarList_3.Count) {
				int count = 0;

				// Missing entries count as zero, which covers the one extra visible button.
				if (i < pStarList_1.Count) {
					count += pStarList_1 [i];
				}

				if (i < pStarList_2.Count) {
					count += pStarList_2 [i];
				}

				if (i < pStarList_3.Count) {
					count += pStarList_3 [i];
				}

				m_LevelGroup.GetChild (i).GetChild (1).GetComponent<Text> ().text = (i + 1).ToString ();
				// Label font scales with screen width; for example, 1300 / 65 = 20.
				m_LevelGroup.GetChild (i).GetChild (1).GetComponent<Text> ().fontSize = Screen.width / 65;

				// The sum across the three lists is graded: 9 earns 3 stars, 6 to 8 earn 2, 3 to 5
				// earn 1, and less earns none. For example, 3 + 2 + 2 = 7 gives sprite 2 and adds
				// 2.
				if (count == 9) {
					m_LevelGroup.GetChild (i).GetChild (0).GetComponent<Image> ().sprite = Main_LevelSelection.Instance.m_arrSpriteLevel [3];
					Main_LevelSelection.Instance.m_iTotalStar += 3;
				} else if (count >= 6 && count < 9) {
					m_LevelGroup.GetChild (i).GetChild (0).GetComponent<Image> ().sprite = Main_LevelSelection.Instance.m_arrSpriteLevel [2];
					Main_LevelSelection.Instance.m_iTotalStar += 2;
				} else if (count >= 3 && count < 6) {
					m_LevelGroup.GetChild (i).GetChild (0).GetComponent<Image> ().sprite = Main_LevelSelection.Instance.m_arrSpriteLevel [1];
					Main_LevelSelection.Instance.m_iTotalStar += 1;
				} else {
					m_LevelGroup.GetChild (i).GetChild (0).GetComponent<Image> ().sprite = Main_LevelSelection.Instance.m_arrSpriteLevel [0];
				}

				// Each visible button moves the ray onto itself, so the ray ends on the last
				// visible button.
				m_objLevelRay.transform.position = m_LevelGroup.GetChild (i).transform.position;
			} else {
				m_LevelGroup.GetChild (i).gameObject.SetActive (false);
			}

		}
	}
}
