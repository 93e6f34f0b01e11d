/*
 * Lets the player cycle through worlds 0 to 2, showing each world's name and icon, or a grayed
 * coming-soon state. The choice is committed to the player manager only when that world's data is
 * ready. OnEnable starts from the current world, the arrows wrap around, and Done switches the map
 * and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Map : MonoBehaviour {

    public void Button_Close()
    {
        TheAudioManager.So_Instance.Sound_Button_Back();
        gameObject.SetActive(false);
    }
    public void Button_Done()
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        // A world marked coming soon, or one with no status entry, cannot be chosen; the click
        // sound still plays and the popup stays open.
        if (CheckingDataReady(m_iIndexMap))
        {
            ThePlayerManager.Instance.eCurrentWorld = (ThePlayerManager.MY_WORLD)m_iIndexMap;

            Main_LevelSelection.Instance.Show_Map();
            gameObject.SetActive(false);
        }
    }
    public void Button_NextMap()
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        // Wraps forward: from 2 the index becomes 3 and is reset to 0.
        m_iIndexMap++;
        if (m_iIndexMap > 2)
        {
            m_iIndexMap = 0;
        }
        if (!CheckingDataReady(m_iIndexMap))
        {
            m_txtNameMap.text = "Comming soon...";
            m_imageIconMap.color = Color.gray;
        }
        else
        {
            // Name and icon are read by list position, while CheckingDataReady searches by eWorld,
            // so entry i of LIST_DATA_STATUS must describe world i.
            m_txtNameMap.text = TheGameDataManager.Instance.LIST_DATA_STATUS[m_iIndexMap].NameWorld;
            m_imageIconMap.color = Color.white;
        }

        m_imageIconMap.sprite = TheGameDataManager.Instance.LIST_DATA_STATUS[m_iIndexMap].m_SpriteIconMap;
    }
    public void Button_BackMap()
    {
        TheAudioManager.So_Instance.Sound_Button_Click();
        // Wraps backward: from 0 the index becomes -1 and is reset to 2.
        m_iIndexMap--;
        if (m_iIndexMap < 0)
        {
            m_iIndexMap = 2;
        }
        if (!CheckingDataReady(m_iIndexMap))
        {
            m_txtNameMap.text = "Comming soon...";
            m_imageIconMap.color = Color.gray;
        }
        else
        {
            m_txtNameMap.text = TheGameDataManager.Instance.LIST_DATA_STATUS[m_iIndexMap].NameWorld;
            m_imageIconMap.color = Color.white;
        }
        m_imageIconMap.sprite = TheGameDataManager.Instance.LIST_DATA_STATUS[m_iIndexMap].m_SpriteIconMap;
    }

    void OnEnable()
    {
        m_iIndexMap = (int)ThePlayerManager.Instance.eCurrentWorld;
        if (!CheckingDataReady(m_iIndexMap))
        {
            m_txtNameMap.text = "Comming soon...";
            m_imageIconMap.color = Color.gray;
        }
        else
        {
            m_txtNameMap.text = TheGameDataManager.Instance.LIST_DATA_STATUS[m_iIndexMap].NameWorld;
            m_imageIconMap.color = Color.white;
        }
        m_imageIconMap.sprite = TheGameDataManager.Instance.LIST_DATA_STATUS[m_iIndexMap].m_SpriteIconMap;

        transform.SetAsLastSibling();
    }

    #region Private Function
    /// <summary>
    /// Returns the status of the first entry whose eWorld equals pIndex: false for CommingSoon,
    /// true otherwise, and false when no entry matches.
    /// </summary>
    bool CheckingDataReady(int pIndex)
    {
        for (int i = 0; i < TheGameDataManager.Instance.LIST_DATA_STATUS.Count; i++)
        {
            if (((int)TheGameDataManager.Instance.LIST_DATA_STATUS[i].eWorld) == pIndex)
            {
                if (TheGameDataManager.Instance.LIST_DATA_STATUS[i].eDataStatus == TheGameDataManager.DATA_STATUS.CommingSoon)
                {
                    return false;
                }
                return true;

            }
        }
        return false;
    }
    #endregion

    #region Public Variable
    int m_iIndexMap;

    public Text m_txtNameMap;
    public Image m_imageIconMap;
    #endregion
}
