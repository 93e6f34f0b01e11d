/*
 * Builds one level's enemy pools and randomized waves, and sets up the player's starting coins and
 * lives. Awake first creates the pools, then fills every wave with random mini-waves, then
 * computes coins. ThePlayerManager.Instance must already exist when this Awake runs. LoadWave is
 * called per wave and spawns its enemies from the pools over time. The first boss is chosen during
 * the final wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TheLevel : MonoBehaviour 
{
    public static TheLevel Instance;

    public int m_iCoinConfigEachLevel;
	public bool[] ARR_EVIL_IN_LEVEL;
	// Dinh nghia pool quai
	public List<TheLevel.POOL_EVIL> LIST_POOL_EVIL;
	public List<Vector2> LIST_MOVING_PATH_1;
	public List<Vector2> LIST_MOVING_PATH_2;
	public List<Vector2> LIST_MOVING_PATH_3;
	public List<Vector2> LIST_MOVING_PATH_4;
	// Dinh nghia path di chuyen cua EVIL
	public enum ROAD
	{
		Road_1 = 0,
		Road_2,
		Road_3,
		Road_4
	}
	// Dinh nghia wave
	public int iTotalEvil;
	public int iTotalWave;
    public int m_iGiftGem3Stars;
    public int m_iGiftGem2Stars;
    public int m_iGiftGem1Stars;
    public int m_iPlayerLives;
	private bool m_bIsBoss;
	[System.Serializable]
	public struct MINI_WAVE
	{
		public TheEvilConfigManager.EVIL_TYPE eEvilType;
		public int iNumber;
	}
	[System.Serializable]
	public struct WAVE_CONFIG
	{
		public string Name;
		public TheLevel.MINI_WAVE[] LIST_MINI_WAVE;

	}
	[System.Serializable]
	public struct POOL_EVIL
	{
		public TheEvilConfigManager.EVIL_TYPE pTypeEvil;
		public GameObject[] ArrayEvil;
	}
	public List<TheLevel.WAVE_CONFIG> LIST_WAVE;
	void Awake()
	{
        Instance = null;
		Instance = this;
		CreateLevel();
		// Tinh toan luong coin
		iTotalWave = LIST_WAVE.Count;
		ThePlayerManager.Instance.iMyCurrentWave = 0;
        // Starting coins are waves × (UNIT_COIN_FOR_EATCH_WAVE_OF_LEVEL − waves), and the result
        // is doubled when there are fewer than 6 waves. For example, 4 waves gives 4 × (unit − 4)
        // × 2.
        if (iTotalWave < 6)
        {
            m_iCoinConfigEachLevel = iTotalWave * (GameConfig.UNIT_COIN_FOR_EATCH_WAVE_OF_LEVEL - iTotalWave);
            m_iCoinConfigEachLevel += m_iCoinConfigEachLevel;
        }
        else
            m_iCoinConfigEachLevel = iTotalWave * (GameConfig.UNIT_COIN_FOR_EATCH_WAVE_OF_LEVEL - iTotalWave);


		ThePlayerManager.Instance.iHeart = m_iPlayerLives;
		ThePlayerManager.Instance.iMyCoin = m_iCoinConfigEachLevel;
	}
    void Start()
    {
		StartCoroutine(IE_Tutorial(0.5F));

        
    }
	IEnumerator IE_Tutorial(float pTime)
	{
		yield return new WaitForSeconds(pTime);
		// The tutorial opens only on level 0, mini-level 1, half a second after Start.
		if (ThePlayerManager.Instance.iLevelCurrent == 0 && ThePlayerManager.Instance.iMiniLevel == 1) {
			// Bat tutorial
			ThePopUpManager.Instance.Show_Tutorial();
		}
	}
	void CreateLevel()
	{
		// Lay ra loai quai
		for(int i = 0; i < ARR_EVIL_IN_LEVEL.Length;i++)
		{
			// Each true index becomes a pool whose type is the enum cast of that index. That index
			// also selects the prefab from LIST_EVIL_IN_GAME, so both must follow the EVIL_TYPE
			// order.
			if(ARR_EVIL_IN_LEVEL[i] == true)
			{
				TheLevel.POOL_EVIL pPOOL;
				pPOOL.pTypeEvil = (TheEvilConfigManager.EVIL_TYPE)i;
				
				// Each enemy type gets 12 pooled objects, shared by the mini-waves of that type in
				// a wave, so their counts together should not exceed 12.
				pPOOL.ArrayEvil = new GameObject[12];
				
				for(int j = 0 ; j < pPOOL.ArrayEvil.Length;j++)
				{
					// The pooled copies spawn at SAFE_POSTION and are deactivated at once. An
					// inactive copy is what IE_LoadWave treats as free.
					pPOOL.ArrayEvil[j] = Object.Instantiate(TheEvilConfigManager.Instance.LIST_EVIL_IN_GAME[i].ePrefab,GameConfig.SAFE_POSTION,Quaternion.identity);
					pPOOL.ArrayEvil[j].SetActive(false);
				}
				
				LIST_POOL_EVIL.Add(pPOOL);
			}
		}
		// Lay ra wave
		for(int i = 0; i < LIST_WAVE.Count; i++)
		{
			TheLevel.WAVE_CONFIG mWAVE_CONFIG = LIST_WAVE[i];
			// Only a wave with no mini-waves gets a new array. Random.Range with int arguments
			// excludes its maximum, so the first three waves get 1–2 slots and later waves get
			// 3–5.
			if( mWAVE_CONFIG.LIST_MINI_WAVE.Length ==  0 )
			{
				if(i < 3)
					mWAVE_CONFIG.LIST_MINI_WAVE = new MINI_WAVE[UnityEngine.Random.Range(1,3)];
				else
					mWAVE_CONFIG.LIST_MINI_WAVE = new MINI_WAVE[UnityEngine.Random.Range(3,6)];

				// The new array was set on a struct copy, so the copy must be written back. Later
				// writes go into the array itself, which the list entry shares.
				LIST_WAVE[i] = mWAVE_CONFIG;
			}
			
			for(int j = 0; j < mWAVE_CONFIG.LIST_MINI_WAVE.Length; j++)
			{
				
				TheLevel.MINI_WAVE pMINI_WAVE;
				
				
				
				// Every mini-wave of every wave is overwritten here, including ones configured in
				// the Inspector. The type is drawn from the pools, so at least one
				// ARR_EVIL_IN_LEVEL entry must be true.
				pMINI_WAVE.eEvilType = LIST_POOL_EVIL[Random.Range(0, LIST_POOL_EVIL.Count)].pTypeEvil;
				
				if(mWAVE_CONFIG.LIST_MINI_WAVE.Length <= 2 )
				{
					pMINI_WAVE.iNumber = UnityEngine.Random.Range(6,10);
				}
				else if(mWAVE_CONFIG.LIST_MINI_WAVE.Length > 2 
				        && mWAVE_CONFIG.LIST_MINI_WAVE.Length < 5)
				{
					pMINI_WAVE.iNumber = UnityEngine.Random.Range(5,10);
				}
				else
				{
					pMINI_WAVE.iNumber = UnityEngine.Random.Range(5,10);
				}
				// Each recorded loss removes 3 enemies per mini-wave. With a base of 7, two losses
				// give 1 and three give −2. Any result of 0 or less becomes 3.
				pMINI_WAVE.iNumber = pMINI_WAVE.iNumber - 3 * ThePlayerManager.Instance.m_iNumOfLoser;
				if(pMINI_WAVE.iNumber <= 0)	
					pMINI_WAVE.iNumber = 3;
				
				// Save	
				mWAVE_CONFIG.LIST_MINI_WAVE[j] = pMINI_WAVE;
				
			}
		}
	}
	//--------------------------------
	public void LoadWave(int pWaveIndex)
	{
		StartCoroutine(IE_LoadWave(pWaveIndex));
	}
	public IEnumerator IE_LoadWave(int pWaveIndex)
	{
		// Debug.Log prints the wave index. The spawn loop yields nowhere after this wait, so all
		// of the wave's enemies are activated in one frame. Their movement is staggered afterwards
		// through m_fTimeDelayToMove.
		yield return new WaitForSeconds(1.0F);
		Debug.Log("MINI: " + pWaveIndex);
		TheLevel.WAVE_CONFIG pWave = LIST_WAVE[pWaveIndex];
		
		int pIndexDelay = -1;
		for(int i = 0; i < pWave.LIST_MINI_WAVE.Length;i++)
		{
			
			int pIndex = (int)pWave.LIST_MINI_WAVE[i].eEvilType;
			pIndexDelay ++;
			for(int j = 0; j < pWave.LIST_MINI_WAVE[i].iNumber; j++)
			{
				
				// for Destroy Scene
				if(!Main_GamePlay.Instance || Main_GamePlay.Instance.m_bIsShuttingDown)
				{
					yield break;
				}
				
				// Find EVIL in Object pool
				for(int z = 0; z < LIST_POOL_EVIL.Count;z++)
				{
					if(pIndex == (int)LIST_POOL_EVIL[z].pTypeEvil)
					{
						
						// Each enemy of the mini-wave takes the first free one in the pool, so a second
						// mini-wave of the same type goes on past the first one's.
						for(int q = 0; q < LIST_POOL_EVIL[z].ArrayEvil.Length;q++)
						{
							
							// If all 12 copies of this type are already active, the loop ends
							// without activating anything, and this enemy is not spawned.
							if(LIST_POOL_EVIL[z].ArrayEvil[q].activeInHierarchy == false)
							{
								LIST_POOL_EVIL[z].ArrayEvil[q].SetActive(true);
								LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().Init();
								
								// Boss
								if(!m_bIsBoss)
								{
									
									// The boss test compares the pool slot q, not the enemy count,
									// with the last mini-wave's size minus one. For example, a
									// last mini-wave of 7 makes slot 6 the boss. Once m_bIsBoss is
									// set, no further boss is made by this instance.
									if(pWaveIndex == LIST_WAVE.Count - 1 && 
									   q == pWave.LIST_MINI_WAVE[pWave.LIST_MINI_WAVE.Length-1].iNumber - 1)
									{
										TheAudioManager.So_Instance.Sound_BossComming();
										m_bIsBoss = true;
										LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().m_bIsBoss = true;
										LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().gameObject.transform.localScale += Vector3.one*0.3F;
										LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().m_iMaxBlood *= 20;
										LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().m_iBlood = LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().m_iMaxBlood;
										LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().m_fSpeed *= 0.4F;
										LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().SpeedAnimation(0.4F);
									}
								}
								// End Boss
								
								LIST_POOL_EVIL[z].ArrayEvil[q].GetComponent<EnemyClass>().m_fTimeDelayToMove = 3.0F*q;
								break;
							}
						}
						
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Appends every element of pFrom onto pTo. pFrom itself is not changed.
	/// </summary>
	public void CopyList(List<Vector2> pFrom,List<Vector2> pTo)
	{
		for(int i = 0; i< pFrom.Count;i++)
		{
			pTo.Add(pFrom[i]);
		}
	}
	
}
