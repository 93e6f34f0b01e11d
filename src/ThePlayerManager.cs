using UnityEngine;

public class ThePlayerManager : MonoBehaviour 
{
    public static ThePlayerManager Instance;
	public enum MY_WORLD
	{
		GRASS_LANDS = 0,
		SNOW_LANDS,
		FREEZE_LANDS
	}
	public MY_WORLD eCurrentWorld;
	public enum DIFFICUTS
	{
		EASY = 0,
		NORMAL,
		HARD
	}
    public string strNamePlayer = "Player";
    public int iHeart = 20;
    public int iMyCoin = 100;
    public int iMyGem = 100;
    public int iMiniLevel = 1;
    public int iPercentDifficut = 100;
     public int iLevelCurrent;
	public DIFFICUTS eDifficuts;
	public int[] arrMiniLevelStar;
	
	
	// Skill number
	public int iNumSkillFreeze;
	public int iNumSkillBoom;
	public int iNumSkillUpgrade;
	public int iNumSkillThunder;
	
	
	// Dinh nghia he so xac dinh muc do kho/de
	public int iHeSoKhoHon = 10;
	public int iHeSoDeHon = 10;
	// Dinh nghia so lan choi trong level
    public int iMyCurrentWave;
	// Dinh nghia so lan thua
	public int m_iNumOfLoser;
	// for test
	public bool m_bTestMode = false;
	public int iLevelTest = 0;
	public int iMiniLevelTest;
    void Awake()
    {
        Instance = this;

    }
    void Start()
    {
        // Keeps the player state across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    public void AddHeart(int pHeart)
    {
        iHeart += pHeart;
        // Assumes a gameplay scene is loaded, because Main_GamePlay.Instance is used directly.
        Main_GamePlay.Instance.m_txtHeart.text = iHeart.ToString();
    }
    public void Player_Init()
    {

		// Only clears the static reference. The object itself and its values stay.
		Instance = null;
    }
}
