/*
 * Runs the tower info screen: a row of tower buttons picks which TheTowerConfig entry is shown,
 * and next/back buttons step through that tower's levels, wrapping at both ends. Two fields carry
 * the selection between calls, m_iIndexOfTower for the tower and m_iLevelShow for the level being
 * shown, and ShowInfo reads both. Picking a tower resets the level to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Main_TowerInfo : MonoBehaviour {

    public static Main_TowerInfo Instance;

    public  Text     m_txtPlayerGem;
    public  Text     m_txtTitle;
    public  Text     m_txtContent;
    public  Text     m_txtTowerHero;
    public  Text     m_txtTowerDamage;
    public  Text     m_txtReload;
    public  Text     m_txtLevel;

    public  Button   m_buBack;
    public  Button   m_buAddGem;
    public  Button   m_buTowerNext;
    public  Button   m_buTowerBack;

    public  Image    m_imaTowerSprite;
    public  Image    m_iTowerLevel;

    public Sprite    m_sptButtonOn;
    public Sprite    m_sptButtonOff;

    private int      m_iLevelShow;
    private int      m_iIndexOfTower;

    /// <summary>
    /// One entry per tower button, edited in the inspector through the serializable TOWER_INFO.
    /// </summary>
    public List<TOWER_INFO> LIST_BUTTON;

    [Serializable]
    public struct TOWER_INFO
    {
        public Button                        pButton;
        public Sprite                        pIconButton;
        public Sprite                        pIconTower;
        public TheTowerConfig.TOWER_TYPE     pTower;
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ShowGem();
        
        m_buBack.onClick.AddListener(delegate { SetFunctionButton(m_buBack); });
        m_buAddGem.onClick.AddListener(delegate { ThePopUpManager.Instance.Show_PopUp_IAP_Gem(); });

        for(int k = 0;k<LIST_BUTTON.Count;k++)
        {
            // Child 0 of each button holds the Image that shows its icon.
            LIST_BUTTON[k].pButton.transform.GetChild(0).GetComponent<Image>().sprite = LIST_BUTTON[k].pIconButton;
        }
        // Only the first six entries are wired, so LIST_BUTTON needs at least six.
        LIST_BUTTON[0].pButton.onClick.AddListener(delegate { ShowTowerContent(0); });
        LIST_BUTTON[1].pButton.onClick.AddListener(delegate { ShowTowerContent(1); });
        LIST_BUTTON[2].pButton.onClick.AddListener(delegate { ShowTowerContent(2); });
        LIST_BUTTON[3].pButton.onClick.AddListener(delegate { ShowTowerContent(3); });
        LIST_BUTTON[4].pButton.onClick.AddListener(delegate { ShowTowerContent(4); });
        LIST_BUTTON[5].pButton.onClick.AddListener(delegate { ShowTowerContent(5); });

        // Selecting tower 0 already shows level 0, and also plays the click sound as the screen
        // opens.
        ShowTowerContent(0);
        m_buTowerNext.onClick.AddListener(delegate { ButtonNextLevelInfo(); });
        m_buTowerBack.onClick.AddListener(delegate { ButtonBackLevelInfo(); });
        // ShowInfo(0) runs again with the index set by ShowTowerContent(0).
        ShowInfo(0);
    }

    void SetFunctionButton(Button pButton)
    {
        if(pButton == m_buBack)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            TheStringDefine.OpenScene_LevelSelection();
        }
    }
    public void ShowGem()
    {
        m_txtPlayerGem.text = ThePlayerManager.Instance.iMyGem.ToString();
    } 
    void ShowTowerContent(int pIndex)
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        for(int k = 0;k<TheTowerConfig.Instance.LIST_TOWER_IN_GAME.Count;k++)
        {
            // The tower is matched by type and m_iIndexOfTower keeps its place in the config list,
            // which ShowInfo reads, so the buttons may come in any order.
            if(LIST_BUTTON[pIndex].pTower == TheTowerConfig.Instance.LIST_TOWER_IN_GAME[k].TowerType)
            {
                m_iIndexOfTower = k;
                m_txtTowerHero.text = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[k].TowerName;
                m_imaTowerSprite.sprite = LIST_BUTTON[pIndex].pIconTower;
                m_txtContent.text = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[k].stContent;
                m_iLevelShow = 0;
                ShowInfo(m_iLevelShow);
                break;
            }
        }

        // The picked button is enlarged to 1.1 and given the on sprite; the rest shrink to 0.9
        // with the off sprite. This runs even when no config entry matched, leaving the last
        // tower's data on screen.
        for (int i = 0; i < LIST_BUTTON.Count; i++)
        {
            if(i==  pIndex)
            {
                LIST_BUTTON[i].pButton.transform.localScale = Vector3.one*1.1f;
                LIST_BUTTON[i].pButton.image.sprite = m_sptButtonOn;
            }
            else
            {
                LIST_BUTTON[i].pButton.transform.localScale = Vector3.one*0.9f;
                LIST_BUTTON[i].pButton.image.sprite = m_sptButtonOff;
            }
        }
    }


    void ButtonNextLevelInfo()
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        m_iLevelShow++;
        // The level count comes from List_Dame; e.g. with 4 levels, next from level index 3 wraps
        // to 0.
        if (m_iLevelShow == TheTowerConfig.Instance.LIST_TOWER_IN_GAME[m_iIndexOfTower].List_Dame.Length)
        {
            m_iLevelShow = 0;
        }
        ShowInfo(m_iLevelShow);
    }

    void ButtonBackLevelInfo()
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        m_iLevelShow--;
        // With 4 levels, back from index 0 wraps to 3.
        if (m_iLevelShow == -1)
        {
            m_iLevelShow = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[m_iIndexOfTower].List_Dame.Length - 1;
        }
        ShowInfo(m_iLevelShow);
    }


    void ShowInfo(int pLevel)
    {        
        // The same index reads List_TimeDelayShot and m_arrSpriteLevelTower, so both need at least
        // as many entries as List_Dame.
        m_txtReload.text = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[m_iIndexOfTower].List_TimeDelayShot[pLevel].ToString()+"s";
        m_txtTowerDamage.text = TheTowerConfig.Instance.LIST_TOWER_IN_GAME[m_iIndexOfTower].List_Dame[pLevel].ToString();
        m_iTowerLevel.sprite =  TheTowerConfig.Instance.m_arrSpriteLevelTower[pLevel];       
        // Levels are shown from 1, so index 0 reads "LEVEL: 1".
        m_txtLevel.text = "LEVEL: "+(pLevel+1).ToString();
    }
}
