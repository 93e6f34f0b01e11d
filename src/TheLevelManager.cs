using UnityEngine;

public class TheLevelManager : MonoBehaviour 
{
	public static TheLevelManager Instance;
	// Dinh nghia path cua EVIL
	public enum MOVING_PATH
	{
		Road_1 = 0,
		Road_2,
		Road_3,
		Road_4,
		Road_Air
	}
	// Bien luu game play
	public int m_iLevel;
	public int m_iTotalWave;
	void Awake()
	{
		Instance = this;
	}
	void Start () 
	{
		// Xac dinh xem dang chơi level nao
		m_iLevel = ThePlayerManager.Instance.iLevelCurrent;
		
	}
	


}
