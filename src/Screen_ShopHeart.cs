/*
 * Heart shop panel that, each time it is enabled, shows the player's gems and current hearts from
 * the player manager. It then moves itself to the end of its parent's children so it draws above
 * its siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_ShopHeart : MonoBehaviour 
{
    public Text			m_txtGem;
    public Text			m_txtCurrentHeart;
    public Button		m_buBack;
    public Button		m_buAddGem;
    public GameObject[] m_arrTrackHeart;

	void Start () 
    {
	}
	
    void OnEnable()
    {
        ShowGem();
        ShowHeart();
        transform.SetAsLastSibling();
    }
        
    /// <summary>
    /// Shows the gem.
    /// </summary>
    void ShowGem()
    {
        m_txtGem.text = ThePlayerManager.Instance.iMyGem.ToString();
    }

    /// <summary>
    /// Shows the heart.
    /// </summary>
    void ShowHeart()
    {
        m_txtCurrentHeart.text = "YOUR CURRENT HEARTS: " + ThePlayerManager.Instance.iHeart.ToString();
    }
}
