/*
 * Handles one mini-level entry on the mini-map screen. Button_Play records the chosen mini-level
 * and difficulty in ThePlayerManager, then refreshes the Screen_MiniMap popup: its difficulty
 * text, info panel, the highlight of every entry, and the Fight button. Wait selects this entry
 * automatically under two star conditions.
 */
using UnityEngine;
public class TheMiniMap : MonoBehaviour {

    public bool m_bUnlock;
    public UnityEngine.UI.Image[] m_arrStar;
    public int m_iIndex;
    public int m_iStars;
    public UnityEngine.UI.Text m_txtTitle;
    public Vector2 m_vOldPos;
	void Start () {
        // The font scales with screen width. A 1260-pixel-wide screen gives size 30.
        m_txtTitle.fontSize = Screen.width / 42;
	}

    public void Button_Play()
    {
        ThePlayerManager.Instance.iMiniLevel = m_iIndex;
        // Only indexes 1–3 set a difficulty. Any other index leaves the previous eDifficuts in
        // place, and that value is what the text then shows.
        switch (ThePlayerManager.Instance.iMiniLevel)
        {
            case 1: ThePlayerManager.Instance.eDifficuts = ThePlayerManager.DIFFICUTS.EASY; break;
            case 2: ThePlayerManager.Instance.eDifficuts = ThePlayerManager.DIFFICUTS.NORMAL; break;
            case 3: ThePlayerManager.Instance.eDifficuts = ThePlayerManager.DIFFICUTS.HARD; break;
        }

        transform.parent.parent.GetComponent<Screen_MiniMap>().m_txtInfo_Difficult.text = ThePlayerManager.Instance.eDifficuts.ToString().ToUpper();

        ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().ShowInfo(m_iIndex);

        for (int i = 0; i < ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap.Length; i++)
        {
            // m_iIndex counts from 1 while the array counts from 0. The chosen entry returns to
            // full scale and is shifted 0.8 units right of its stored m_vOldPos; the others shrink
            // to 0.9 at m_vOldPos.
            if (i == (m_iIndex-1))
            {
                ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap[i].gameObject.transform.localScale = Vector3.one;
                // Assigning a Vector2 to position sets z to 0.
                ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap[i].gameObject.transform.position = 
                    ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap[i].m_vOldPos+new Vector2(0.8F, 0);
            }
            else
            {
                ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap[i].gameObject.transform.localScale = Vector3.one*0.9F;
                ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap[i].gameObject.transform.position =
                    ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_arrMiniMap[i].m_vOldPos;
            }
        }
		if(m_bUnlock)
		{
			TheAudioManager.So_Instance.Sound_Button_Click();
			ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_buFight.gameObject.SetActive(true);
		}
		else
		{
			TheAudioManager.So_Instance.Sound_Button_Back();
			ThePopUpManager.Instance.POP_MINILEVEL.GetComponent<Screen_MiniMap>().m_buFight.gameObject.SetActive(false);
		}
        
    }

    public void Wait()
    {
        // An unlocked entry with m_iStars of −1 is selected. Entry 3 with any stars is also
        // selected, so both calls can run, and the later one decides the final state.
        if (m_bUnlock && m_iStars == -1)
        {
            Button_Play();
        }
        if (m_iIndex == 3 && m_iStars > 0)
        {
            Button_Play();
        }
    }
}
