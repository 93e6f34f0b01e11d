/*
 * A clickable build slot: a click moves the highlight from the previously chosen slot to this one
 * and records it in Main_GamePlay for ButtonBuildingPlayer to build on, then opens the left build
 * popup for x >= 0 or the right one otherwise.
 */
using UnityEngine;

public class BuildingPlayerPos : MonoBehaviour {

    public Sprite m_sprOn;
    public Sprite m_sprOff;   

    void OnMouseDown()
    {
        if (Main_GamePlay.Instance.m_objPosWasChooseToBildTower)
        {
            Main_GamePlay.Instance.m_objPosWasChooseToBildTower.GetComponent<SpriteRenderer>().sprite = Main_GamePlay.Instance.m_objPosWasChooseToBildTower.GetComponent<BuildingPlayerPos>().m_sprOff ;
        }
        GetComponent<SpriteRenderer>().sprite = m_sprOn;
        Main_GamePlay.Instance.m_objPosWasChooseToBildTower = this.gameObject;

        // The selection still changes while a popup is open.
        if(ThePopUpInGameplayManager.Instance.m_ListShowingPopUp.Count >0)
        {
            return;
        }

        if(this.transform.position.x >= 0)
        {
            ThePopUpInGameplayManager.Instance.Show_PopUpBuildingPlayer_Left();
        }
        else
        {
            ThePopUpInGameplayManager.Instance.Show_PopUpBuildingPlayer_Right();
        }

    }

    void OnEnable()
    {
        // Casting to Vector2 and back sets z to 0.
        this.transform.position = (Vector2)this.transform.position;
    }

}
