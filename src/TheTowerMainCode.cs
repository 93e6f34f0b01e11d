/*
 * Runs one placed tower. Init finds the tower's config entry by type and reads its level-indexed
 * damage and shot delay. Coin towers add m_iDame coins on a repeating timer. Other towers keep one
 * on-screen target from LIST_ENEMY and call Shot repeatedly, spaced by m_fTimeDelayShot. Shot
 * fires a pooled bullet by type. Soldier towers instead trade a shared health pool with the target
 * and disband when it runs out, then restore after 4 s. OnDisable cancels every pending invoke.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheTowerMainCode : MonoBehaviour
{

	public TheTowerConfig.TOWER_TYPE m_eTowerType;
	
	public TheTowerConfig.TOWER_LEVEL m_eTowerLevel;
		
	public string m_TowerName, m_TowerInfo;
	
	/// <summary>
	/// Index of this tower's config entry. TowerUpgrade uses it, so Init must set it first.
	/// </summary>
	private int m_iIndexOnListOfThisTower;


	public List<GameObject> LIST_ENEMY;
	public GameObject m_objEnemyTarget;
	
	public float m_fTimeDelayShot;

	public int m_iPriceUpgrade;
	
	public int m_iPriceSell;


	public GameObject M_objBeamOfShot;

	public Transform m_tranBulletPos;
	
	public SpriteRenderer m_spriteLevel;
	
	
	public GameObject m_objCoin;

	public SpriteRenderer m_sprCircle;
	
	public GameObject m_objEffectUpLevel,m_fxStrongerTower;

	public TheSoldier[] m_arrSoldier;
	
	public int m_iDame;

	public int m_iBloodSoldier;
	/// <summary>
	/// Current soldier health pool, running from m_iBloodSoldier down to 0.
	/// </summary>
	private int m_iCountBlood;
	
	
	// Use this for initialization
	void Start ()
	{
		Init ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!TheGameStatusManager.Instance.isPlaying ())
			return;
		switch (m_eTowerType) {
			
		case TheTowerConfig.TOWER_TYPE.Coin:
			TowerCoin();
			break;
		

		default:

			if (m_objEnemyTarget == null) {
				
				// With no target, any pending Shot calls are cancelled; a Soldier tower's scheduled
				// ResetBloodTowerSoldier still runs.
				if (IsInvoking ("Shot"))
					CancelInvoke ("Shot");
				
				// A Soldier tower with no candidates sends its soldiers back to idle and clears
				// their targets.
				if (LIST_ENEMY.Count == 0) {

										if (m_eTowerType == TheTowerConfig.TOWER_TYPE.Soldier) {
												for (int i = 0; i < m_arrSoldier.Length; i++) {
														m_arrSoldier [i].m_pEnemy = null;
														m_arrSoldier [i].Ani_Idel ();
												}
										}

										return;
								}

				// Takes the first on-screen enemy. Off-screen entries are removed, and the one
				// that shifts into slot i is passed over until a later frame.
				for (int i = 0; i < LIST_ENEMY.Count; i++) {
					if (Main_GamePlay.Instance.InPlaceCameraRendere (LIST_ENEMY [i].transform)) {
						m_objEnemyTarget = LIST_ENEMY [i];
						break;
					} else {
						LIST_ENEMY.Remove (LIST_ENEMY [i]);
					}
				}
			} else {
				
				if (Main_GamePlay.Instance.InPlaceCameraRendere (m_objEnemyTarget.transform)) {
					
					// InvokeRepeating keeps the period it started with, so a later TowerUpgrade
					// only changes the shot rate once Shot is cancelled and started again.
					if (!IsInvoking ("Shot"))
						InvokeRepeating ("Shot", 0.01f, m_fTimeDelayShot);
				} else {
					m_objEnemyTarget = null;
				}
			}
			break;
		}
		
		
	}




	void Init ()
	{

		transform.position += new Vector3 (0, 0, -10);

		for (int i = 0; i < TheTowerConfig.Instance.LIST_TOWER_IN_GAME.Count; i++) {
			if (m_eTowerType == TheTowerConfig.Instance.LIST_TOWER_IN_GAME [i].TowerType) {

				m_iIndexOnListOfThisTower = i;
								
				m_eTowerLevel = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [i].TowerLevel;
				
				m_fTimeDelayShot = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [i].List_TimeDelayShot [(int)m_eTowerLevel];

				m_iPriceSell = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [i].iPriceSell;
				
				m_iPriceUpgrade = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [i].iPriceUpgrade;
				
				m_iDame = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [i].List_Dame [(int)m_eTowerLevel];
				
				
				break;
			}
		}

		// Rereads damage and delay for the current level. It runs before the coin jitter, which
		// would otherwise be overwritten.
		TowerUpgrade ();

		if (m_eTowerType == TheTowerConfig.TOWER_TYPE.Coin) {
			// Example: a delay of 10 s becomes anything from 8 to 12 s, so coin towers do not all
			// pay out together.
			m_fTimeDelayShot *= Random.Range(0.8f, 1.2f);		
		}

		m_iCountBlood = m_iBloodSoldier;

		TurnOffCircle ();
	}



	/// <summary>
	/// Refills the pool, reactivates every soldier and resets each health bar to full width.
	/// </summary>
	public void ResetBloodTowerSoldier ()
	{
		m_iCountBlood = m_iBloodSoldier;
		for (int i = 0; i < m_arrSoldier.Length; i++) {
						m_arrSoldier [i].gameObject.SetActive (true);
						m_arrSoldier [i].m_tranBarBlood.localScale = Vector2.one;
				}

	}


	void TowerCoin ()
	{
				// The timer starts only once, so later level changes do not alter its period.
				if (!IsInvoking ("TowerCoinAddCoin"))
						InvokeRepeating ("TowerCoinAddCoin", 0.01f, m_fTimeDelayShot);
	}




	public void Shot ()
	{
		if (!m_objEnemyTarget || !Main_GamePlay.Instance.InPlaceCameraRendere (m_objEnemyTarget.transform))
						return ;


		switch (m_eTowerType) {
		case TheTowerConfig.TOWER_TYPE.Bow:
			TheAudioManager.So_Instance.Sound_Bullet_Bow ();
			if (m_objEnemyTarget)
				ObjectPollingClass.Instance.CallObjPolling_Bullet(ObjectPollingClass.POLLING.Bullet_Bow, m_tranBulletPos.position, m_objEnemyTarget.transform, m_iDame);
				
			break;
		
		case TheTowerConfig.TOWER_TYPE.Fire:
			ObjectPollingClass.Instance.CallObjPolling_Bullet(ObjectPollingClass.POLLING.Bullet_Mine, m_tranBulletPos.position, m_objEnemyTarget.transform, m_iDame);
			
			break;
			
		
		case TheTowerConfig.TOWER_TYPE.Soldier:

						// Each Shot charges the enemy's tower damage to the pool, three times as
						// much for a boss. Example: pool 100, boss damage 5, pool becomes 85.
						if (m_iCountBlood > 0) {

								if (m_objEnemyTarget.GetComponent<EnemyClass> ().m_bIsBoss) {
										m_iCountBlood -= 3 * m_objEnemyTarget.GetComponent<EnemyClass> ().m_iDamageToTower;
								} else {
		
										m_iCountBlood -= m_objEnemyTarget.GetComponent<EnemyClass> ().m_iDamageToTower;
								}

								m_objEnemyTarget.GetComponent<EnemyClass> ().SetEvil_Acttack ();

								// Damage is dealt and the bars are updated only when soldier 0 is
								// within 0.2 units of the target. The pool drops even before
								// contact.
								if (Vector2.Distance (m_arrSoldier [0].transform.position, m_objEnemyTarget.transform.position) < 0.2f) {
										
										m_objEnemyTarget.GetComponent<EnemyClass> ().HitBullet (-m_iDame);
							
										for (int i = 0; i < m_arrSoldier.Length; i++) {
												
												if (m_iCountBlood < 0)
														m_iCountBlood = 0;
												
												// The pool is clamped at 0 and converted to float
												// before dividing. Example: 85 of 100 gives a bar
												// width of 0.85.
												m_arrSoldier [i].m_tranBarBlood.localScale = new Vector2 (m_iCountBlood * 1.0f / m_iBloodSoldier, 1);
										}
								}



								for (int i = 0; i < m_arrSoldier.Length; i++) {
										m_arrSoldier [i].m_pEnemy = m_objEnemyTarget.transform;

										m_arrSoldier [i].Ani_Move ();

								}


								TheAudioManager.So_Instance.Sound_BattleSword ();
						} else {

								// With the pool empty, the soldiers hide and the enemy is
								// released. Update starts Shot again on a later frame while the
								// target stays on screen, so this branch repeats until the reset
								// refills the pool.
								for (int i = 0; i < m_arrSoldier.Length; i++) {
			
										m_arrSoldier [i].gameObject.SetActive (false);
								}

								m_objEnemyTarget.GetComponent<EnemyClass> ().SetEvil_Move ();
				
								// Only one reset is scheduled at a time.
								if (!IsInvoking ("ResetBloodTowerSoldier"))
										Invoke ("ResetBloodTowerSoldier", 4);

								if (IsInvoking ("Shot"))
										CancelInvoke ("Shot");
						}

			
						break;
			
			
			
		case TheTowerConfig.TOWER_TYPE.Magic:
			TheAudioManager.So_Instance.Sound_Bullet_Magic ();
			ObjectPollingClass.Instance.CallObjPolling_Bullet(ObjectPollingClass.POLLING.Bullet_Magic, m_tranBulletPos.position, m_objEnemyTarget.transform, m_iDame);
			
			break;

		case TheTowerConfig.TOWER_TYPE.Store:

						if (M_objBeamOfShot)
								M_objBeamOfShot.SetActive (true);

			ObjectPollingClass.Instance.CallObjPolling_Bullet(ObjectPollingClass.POLLING.Bullet_Stone, m_tranBulletPos.position, m_objEnemyTarget.transform, m_iDame);
			
			break;
			
		}
	}


	void TowerCoinAddCoin ()
	{
		m_objCoin.SetActive (true);
		m_objCoin.GetComponentInChildren<TextMesh> ().text = "+" + m_iDame;
		
		ThePlayerManager.Instance.iMyCoin += m_iDame;
		
		Main_GamePlay.Instance.ShowTextCoin ();
		
		TheAudioManager.So_Instance.Sound_AddCoinTower ();
	}

	
	public void TowerUpgrade ()
	{
		m_spriteLevel.sprite = TheTowerConfig.Instance.m_arrSpriteLevelTower [(int)m_eTowerLevel];
		
		// m_eTowerLevel indexes the sprite array and both config lists, so callers must set the
		// level before calling.
		m_iDame = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [m_iIndexOnListOfThisTower].List_Dame [(int)m_eTowerLevel];
		
		m_fTimeDelayShot = TheTowerConfig.Instance.LIST_TOWER_IN_GAME [m_iIndexOnListOfThisTower].List_TimeDelayShot [(int)m_eTowerLevel];
	}

	public void TurnOnCircle ()
	{
		if (m_sprCircle)
			m_sprCircle.enabled = true;

	}

	public void TurnOffCircle ()
	{
		if (m_sprCircle)
			m_sprCircle.enabled = false;
	}
	
	public void ShowEffectUpLevel ()
	{
		m_objEffectUpLevel.SetActive (true);

		// The stronger-tower effect appears only at Level_5, and only if one is assigned.
		if (m_eTowerLevel == TheTowerConfig.TOWER_LEVEL.Level_5 && m_fxStrongerTower) {
						m_fxStrongerTower.SetActive (true);
				}
	}







	void OnDisable ()
	{
		// A Soldier tower releases its on-screen target so the enemy resumes moving.
		if (m_eTowerType == TheTowerConfig.TOWER_TYPE.Soldier && m_objEnemyTarget && Main_GamePlay.Instance.InPlaceCameraRendere(m_objEnemyTarget.transform))
						m_objEnemyTarget.GetComponent<EnemyClass> ().SetEvil_Move ();

		// This also cancels a pending ResetBloodTowerSoldier and the coin timer.
		if (IsInvoking ()) {
			CancelInvoke ();
		}
	}

}
