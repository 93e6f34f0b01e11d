/*
 * A level-select button: a click stores its level index as the current level, copies that level's
 * three mini-level star values for the current world into arrMiniLevelStar, and opens the
 * mini-level popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour {

    public int m_iIndexLevel;
	void Start () {
        GetComponent<Button>().onClick.AddListener(delegate { ThisButton(); });
	}

    void ThisButton()
    {
		ThePlayerManager.Instance.iLevelCurrent = m_iIndexLevel;
		// A world not matched by a case leaves arrMiniLevelStar as it was from an earlier click.
		switch(ThePlayerManager.Instance.eCurrentWorld)
		{
			case ThePlayerManager.MY_WORLD.GRASS_LANDS:
				// Slot 0 takes the first star list, 1 the second, 2 the third; if the read throws,
				// for example when m_iIndexLevel is past the end of the list, the slot gets -1.
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[0] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_1[m_iIndexLevel];
				}
				catch{	
					ThePlayerManager.Instance.arrMiniLevelStar[0] = -1;	
				}
				
				try{	
					ThePlayerManager.Instance.arrMiniLevelStar[1] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_2[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[1] = -1;	
				}

				try{
					ThePlayerManager.Instance.arrMiniLevelStar[2] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_GRASS_3[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[2] = -1;
				}
				break;
			case ThePlayerManager.MY_WORLD.SNOW_LANDS:
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[0] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_1[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[0] = -1;	
				}
				
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[1] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_2[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[1] = -1;	
				}
				
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[2] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_SNOW_3[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[2] = -1;
				}
				break;
			// FREEZE_LANDS reads the RIVER star lists.
			case ThePlayerManager.MY_WORLD.FREEZE_LANDS:
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[0] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_RIVER_1[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[0] = -1;	
				}
				
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[1] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_RIVER_2[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[1] = -1;	
				}
				
				try{
					ThePlayerManager.Instance.arrMiniLevelStar[2] = ThePlayerSavingData.Instance.LIST_STAR_WORLD_RIVER_3[m_iIndexLevel];
				}
				catch{
					ThePlayerManager.Instance.arrMiniLevelStar[2] = -1;
				}
				break;
		}
		// The popup opens only after all three slots are written.
		ThePopUpManager.Instance.Show_PopUp_MiniLevel();
	}
}
