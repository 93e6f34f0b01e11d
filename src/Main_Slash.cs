/*
 * A splash scene: a coroutine spawns the listed prefabs, waits m_fWaittingTimeToLoadGame seconds
 * and opens the menu, while Update fills the bar over that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Main_Slash : MonoBehaviour {

    public float m_fWaittingTimeToLoadGame;
    public List<GameObject> LIST_GAMEOBJECT_INSTANCE;
    private float m_fCountTime;
    public Image m_imaBar;
    void Start()
    {
        
        m_imaBar.fillAmount = 0.0f;
        TheStringDefine.ScreenNerverSleep();
        
        StartCoroutine(IE_Wait());       
    }

    private void Game_Init()
    {
        for (int i = 0; i < LIST_GAMEOBJECT_INSTANCE.Count; i++)
        {
            if (LIST_GAMEOBJECT_INSTANCE[i])
            {
                
                // An existing live object with that name is destroyed, and the copy drops Unity's
                // "(Clone)" suffix, so a later run replaces it instead of duplicating it.
                if(GameObject.Find(LIST_GAMEOBJECT_INSTANCE[i].name))
                {
                    Destroy(GameObject.Find(LIST_GAMEOBJECT_INSTANCE[i].name));
                }
                GameObject instance =  Instantiate(LIST_GAMEOBJECT_INSTANCE[i]);
                instance.name = LIST_GAMEOBJECT_INSTANCE[i].name;
            }
        }

    }

    private IEnumerator IE_Wait()
    {
        Game_Init();
        yield return new WaitForSeconds(m_fWaittingTimeToLoadGame);
       
        TheStringDefine.OpenScene_Menu();        
    }

    void Update()
    {            
        if(m_fCountTime < m_fWaittingTimeToLoadGame)
        {
            m_fCountTime += Time.deltaTime;
            // E.g. 1.5 s of 3 s gives 0.5; a wait of 0 skips this, so there is no division by
            // zero.
            m_imaBar.fillAmount = m_fCountTime/m_fWaittingTimeToLoadGame;
        }
  
    }
}
