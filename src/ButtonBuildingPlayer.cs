/*
 * A buy button for one tower type: Start caches that type's price and prefab from TheTowerConfig,
 * and a click spends the coins, replaces the slot chosen by BuildingPlayerPos with a pre-building
 * tower carrying the prefab and closes the gameplay popups, or opens a not-enough-coin note.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBuildingPlayer : MonoBehaviour
{

    public TheTowerConfig.TOWER_TYPE m_eTowerType;
    private int                      iIndexTowerOnListConfig;
    private int                      iPriceToBuy;
    private GameObject               objTower;
    void Start()
    {        
        // The first entry of the matching type wins; with no match the price stays 0 and the
        // prefab null.
        for (int i = 0; i < TheTowerConfig.Instance.LIST_TOWER_IN_GAME.Count; i++)
        {
            if(TheTowerConfig.Instance.LIST_TOWER_IN_GAME[i].TowerType == m_eTowerType)
            {
                iIndexTowerOnListConfig = i;
                iPriceToBuy = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[i].iPriceCoin;
                objTower = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[i].TowerPrefab;
                GetComponentInChildren<Text>().text = iPriceToBuy.ToString();
                // Font size scales with screen width, e.g. 900 px gives 20.
                GetComponentInChildren<Text>().fontSize =  Screen.width / 45;
                break;
            }
        }

        GetComponent<Button>().onClick.AddListener(delegate { BuyTower(); });

    }

    void BuyTower()
    {
        
        if (ThePlayerManager.Instance.iMyCoin >= iPriceToBuy)
        {
            // The chosen slot must be set before a click; its position is read here before the
            // slot is destroyed.
            GameObject objTowerBuilding = Instantiate(Main_GamePlay.Instance.m_objPreBuildingTower,
                                    (Vector2)Main_GamePlay.Instance.m_objPosWasChooseToBildTower.transform.position, Quaternion.identity);

            Destroy(Main_GamePlay.Instance.m_objPosWasChooseToBildTower);
            objTowerBuilding.GetComponent<Pre_BuildingTower>().pTower = objTower;
            ThePlayerManager.Instance.iMyCoin -= iPriceToBuy;
            Main_GamePlay.Instance.ShowTextCoin();
            
            ThePopUpInGameplayManager.Instance.TurnOffAllPopUp();
        }
        else
        {
            ThePopUpManager.Instance.Show_PopUp_Note();
            ThePopUpManager.Instance.POPUP_NOTE.GetComponent<Screen_Note>().SetNote(Screen_Note.NOTE.NotEnoughtCoin, "Not enought coin! Get coins now?");
        }     

    }
   
}
