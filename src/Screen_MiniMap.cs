/*
 * Fills the level popup for the current level. On enable it loads the level's path image, sets the
 * title, and for each node copies its saved stars, decides whether it is unlocked and colors it to
 * match, then calls Wait on every node. ShowInfo loads the current mini level's prefab and shows
 * its difficulty, lives, waves and three-star gem reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_MiniMap : MonoBehaviour {

    public Text m_txtTitle;
    public Image m_spIconMap;
    public TheMiniMap[] m_arrMiniMap;

    public Button m_buFight;

    public Text m_txtInfo_Difficult;
    public Text m_txtInfo_Live;
    public Text m_txtInfo_Wave;
    public Text m_txtInfo_GiftGem;


    void OnEnable()
    {
        // Levels are shown one-based, so iLevelCurrent 0 loads "Paths/1" and the title reads
        // "LEVEL 1".
        Sprite pInteractionImg = Resources.Load<Sprite>("Paths/" + (ThePlayerManager.Instance.iLevelCurrent + 1));

        m_spIconMap.sprite = pInteractionImg;
        m_txtTitle.text = "LEVEL " + (ThePlayerManager.Instance.iLevelCurrent + 1);

        for (int i = 0; i < m_arrMiniMap.Length; i++)
        {
            #region OldPos
            // Records each node's position once; a zero vector counts as not yet recorded, so
            // later enables keep the first value.
            if (m_arrMiniMap[i].m_vOldPos == Vector2.zero)
            {
                m_arrMiniMap[i].m_vOldPos = m_arrMiniMap[i].transform.position;
            }
            #endregion

            // arrMiniLevelStar needs at least as many entries as m_arrMiniMap.
            m_arrMiniMap[i].m_iStars = ThePlayerManager.Instance.arrMiniLevelStar[i];
            m_arrMiniMap[i].m_txtTitle.text = (ThePlayerManager.Instance.iLevelCurrent + 1) + " - " + (i + 1);

            if (m_arrMiniMap[i].m_iStars > 0)
            {
                m_arrMiniMap[i].m_bUnlock = true;
            }
            else
            {
                // A node is open if it has stars, is the first node, or the node before it has
                // stars; node i-1's stars are already set in this pass. With stars {3,0,0}, nodes
                // 0 and 1 are open and node 2 is locked.
                if ((i > 0) && (m_arrMiniMap[i - 1].m_iStars > 0)
                      || (i == 0)
                    )
                {
                    
                    m_arrMiniMap[i].m_bUnlock = true;
                }
                else
                {
                    m_arrMiniMap[i].m_bUnlock = false;
                }
            }

            if (m_arrMiniMap[i].m_bUnlock)
            {
                m_arrMiniMap[i].GetComponent<Image>().color = Color.white;
                // White times 0 has zero alpha, which hides the lock overlay at child index 4.
                m_arrMiniMap[i].transform.GetChild(4).GetComponent<Image>().color = (Color.white * 0);
                for (int j = 0; j < m_arrMiniMap[i].m_arrStar.Length; j++)
                {
                    // With 2 stars and three star images, the first two are white and the third is
                    // gray.
                    if (j < m_arrMiniMap[i].m_iStars)
                    {
                        m_arrMiniMap[i].m_arrStar[j].color = Color.white;
                    }
                    else
                    {
                        m_arrMiniMap[i].m_arrStar[j].color = Color.gray;
                    }
                }
            }
            else
            {
                //Lock State
                m_arrMiniMap[i].GetComponent<Image>().color = Color.gray;
                m_arrMiniMap[i].transform.GetChild(4).GetComponent<Image>().color = Color.white;

                for (int j = 0; j < m_arrMiniMap[i].m_arrStar.Length; j++)
                {
                    m_arrMiniMap[i].m_arrStar[j].color = Color.gray;
                }
            }

        }

        // Runs after the loop above, so every node's unlock state and stars are already set when
        // any node's Wait is called.
        for (int x = 0; x < m_arrMiniMap.Length; x++)
        {
            m_arrMiniMap[x].Wait();
        }
    }

    public void Button_Close()
    {
        TheAudioManager.So_Instance.Sound_Button_Back();
        gameObject.SetActive(false);
    }
    public void Button_Fight()
    {
        TheAudioManager.So_Instance.Sound_ButtonFight();
        TheStringDefine.OpenScene_Gameplay();
    }

    public void ShowInfo(int pIndexMiniMap)
    {
        m_txtInfo_Difficult.text = ThePlayerManager.Instance.eDifficuts.ToString();
        switch (ThePlayerManager.Instance.eCurrentWorld)
        {
            case ThePlayerManager.MY_WORLD.GRASS_LANDS:
                // The path uses zero-based numbers, so level 0 with mini level 2 in the grass
                // world gives "Levels/WORLD_GRASS/LEVEL_0_2".
                _path = "Levels/WORLD_GRASS/LEVEL_" + ThePlayerManager.Instance.iLevelCurrent + "_" + ThePlayerManager.Instance.iMiniLevel;

                break;
            case ThePlayerManager.MY_WORLD.SNOW_LANDS:
                _path = "Levels/WORLD_SNOW/LEVEL_" + ThePlayerManager.Instance.iLevelCurrent + "_" + ThePlayerManager.Instance.iMiniLevel;
                break;
            case ThePlayerManager.MY_WORLD.FREEZE_LANDS:
                _path = "Levels/WORLD_FREEZE/LEVEL_" + ThePlayerManager.Instance.iLevelCurrent + "_" + ThePlayerManager.Instance.iMiniLevel;
                break;
        }




        GameObject pLevelObj = Resources.Load<GameObject>(_path);
        m_txtInfo_Live.text = "Lives: " + pLevelObj.GetComponent<TheLevel>().m_iPlayerLives;
        m_txtInfo_Wave.text = "Waves: " + pLevelObj.GetComponent<TheLevel>().LIST_WAVE.Count;
        m_txtInfo_GiftGem.text = pLevelObj.GetComponent<TheLevel>().m_iGiftGem3Stars + " GEMS";
    }

    #region Private Variable
    string _path;

    #endregion
}
