/*
 * Runs one pooled enemy from spawn to removal. Init scales its health to the current wave and
 * difficulty, rolls a speed, copies one of the level's four waypoint lists and puts the enemy at
 * the first point. Update then moves it along that list while the game is playing. Damage arrives
 * through HitBullet and can end in death on the road, and reaching the last waypoint ends in death
 * at home. Both deaths go through SetAction, which moves the object aside and deactivates it; that
 * deactivation fires OnDisable, which undoes the live-enemy count that Init raised.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyClass : MonoBehaviour {
	private Animator m_aniAnimator;

	public enum ACTION
	{
		Moving,
		Attacking,
		Stop,
		MoveSlowDown,
		DieAtRoad,
		DieAtHome
		
	};
	/// <summary>
	/// Current state; SetAction reacts to it once per SetEvil_ call, and Update moves the enemy
	/// only while it is Moving.
	/// </summary>
	public ACTION m_eAction;

	public TheLevel.ROAD m_eMovingPath;
	/// <summary>
	/// This enemy's own copy of the chosen road, filled by Init; Move walks it by
	/// m_iIndexMovingPath.
	/// </summary>
	public List<Vector2> LIST_MOVING_PATH = new List<Vector2>();
	private int m_iIndexMovingPath;

	private Transform  m_thisTran;
	public Transform m_tranRender;
	public Transform m_tranBarBlood;
	public int m_iMaxBlood;
	public int m_iBlood;
	public float m_fSpeed = 2f;
	public int m_iDamageToTower = 10;
	public float m_fTimeDelayToMove;
	public GameObject m_objHero;

	public AnimationClip m_aniMove;
	public AnimationClip m_aniAttack;

	
	public AudioClip m_auEvilDead;

	
	public bool m_bIsMotherBornChilds;
	public GameObject m_objBornEvil;
	public int m_iNumberChildWasBorn;
	public bool m_bIsBoss;

	// The prefab's health and speed, which each Init of a pooled enemy starts from.
	private int m_iBaseMaxBlood;
	private float m_fBaseSpeed;

	/// <summary>
	/// Runs before any Init, so the base values saved here are the prefab's, not ones a later Init
	/// has changed.
	/// </summary>
	void Awake()
	{
		m_thisTran = transform;
		m_iBaseMaxBlood = m_iMaxBlood;
		m_fBaseSpeed = m_fSpeed;

		// m_aniAnimator may stay null, and every use of it checks it first.
		try
		{
			m_aniAnimator = m_thisTran.GetChild(0).GetChild(0).GetComponent<Animator>();
		}catch
		{
			Debug.Log ("Np animator: " + m_thisTran.GetChild(0).GetChild(0).name);
		}

	}

	/// <summary>
	/// Adds health per wave on top of the prefab value, and more on NORMAL and HARD. Example: wave
	/// 3 on HARD adds UNIT_MINI_LEVEL_BLOOD*3 + 30. It starts from the prefab value, so a pooled
	/// enemy used again does not keep the health of its earlier waves.
	/// </summary>
	public void EvilStronger()
	{
		int iMiniBlood = GameConfig.UNIT_MINI_LEVEL_BLOOD * ThePlayerManager.Instance.iMyCurrentWave;
		m_iMaxBlood = m_iBaseMaxBlood + iMiniBlood;
		switch(ThePlayerManager.Instance.eDifficuts)
		{
		case ThePlayerManager.DIFFICUTS.EASY:
			break;
		case ThePlayerManager.DIFFICUTS.NORMAL:
			m_iMaxBlood += 7 * ThePlayerManager.Instance.iMyCurrentWave;
			break;
		case ThePlayerManager.DIFFICUTS.HARD:
			m_iMaxBlood += 10 * ThePlayerManager.Instance.iMyCurrentWave;
			break;
		}
	}
	/// <summary>
	/// Undoes the increment in Init. It runs on each SetActive(false) of the death paths, so the
	/// level's enemy count and the new-wave check stay in step with live enemies.
	/// </summary>
	void OnDisable()
	{
		if(TheLevel.Instance)
		{
			TheLevel.Instance.iTotalEvil --;
		}
		if(TheGameStatusManager.Instance)
		{
			TheGameStatusManager.Instance.SetLoaddingNewWave();
		}
	}

	/// <summary>
	/// Order matters here: EvilStronger must set m_iMaxBlood before health is filled from it, and
	/// ShowBarBlood needs both values.
	/// </summary>
	public void Init()
	{
		TheLevel.Instance.iTotalEvil ++;
		m_iIndexMovingPath = 0;
		EvilStronger();
		SetEvil_Stop();
		m_iBlood = m_iMaxBlood;
		ShowBarBlood();

		// The prefab's speed times a random factor, so each Init on the same object starts anew.
		m_fSpeed = m_fBaseSpeed * Random.Range (0.7f, 1.2f);

		// Random.Range with ints excludes the max, so this yields 0 to 3; any value without its
		// own case falls back to road 1. An empty road list throws at its index 0.
		m_eMovingPath = (TheLevel.ROAD) Random.Range (0, 4);
		LIST_MOVING_PATH.Clear();
		switch(m_eMovingPath)
		{
		case TheLevel.ROAD.Road_1:
			TheLevel.Instance.CopyList(TheLevel.Instance.LIST_MOVING_PATH_1, LIST_MOVING_PATH);
			m_thisTran.position = TheLevel.Instance.LIST_MOVING_PATH_1[0]; 
			break;
		case TheLevel.ROAD.Road_2:
			TheLevel.Instance.CopyList(TheLevel.Instance.LIST_MOVING_PATH_2, LIST_MOVING_PATH);
			m_thisTran.position = TheLevel.Instance.LIST_MOVING_PATH_2[0]; 
			break;
		case TheLevel.ROAD.Road_3:
			TheLevel.Instance.CopyList(TheLevel.Instance.LIST_MOVING_PATH_3, LIST_MOVING_PATH);
			m_thisTran.position = TheLevel.Instance.LIST_MOVING_PATH_3[0]; 
			break;
		case TheLevel.ROAD.Road_4:
			TheLevel.Instance.CopyList(TheLevel.Instance.LIST_MOVING_PATH_4, LIST_MOVING_PATH);
			m_thisTran.position = TheLevel.Instance.LIST_MOVING_PATH_4[0]; 
			break;
		default:
			TheLevel.Instance.CopyList(TheLevel.Instance.LIST_MOVING_PATH_1, LIST_MOVING_PATH);
			m_thisTran.position = TheLevel.Instance.LIST_MOVING_PATH_1[0]; 
			break;
		}
		// The index is 0 and the enemy already stands on point 0, so the first Move reaches it at
		// once and steps to point 1, turning toward it.
		SetEvil_Move();
	}
	
	void Update () 
	{
		if(TheGameStatusManager.Instance)
		{
			if(TheGameStatusManager.Instance.isPlaying())
			{
				// The start delay only counts down while the game is playing, so a pause holds it.
				if(m_fTimeDelayToMove > 0)
				{
					m_fTimeDelayToMove -= Time.deltaTime;
				}
				if (m_eAction == ACTION.Moving && m_fTimeDelayToMove <= 0) {
					Move ();
				}
			}
		}
	}

	/// <summary>
	/// Carries out the state just set in m_eAction; Stop and MoveSlowDown do nothing here.
	/// </summary>
	void SetAction () {
		switch (m_eAction) {
		case ACTION.Moving:
			if (m_aniAnimator && m_aniMove) {
				m_aniAnimator.Play (m_aniMove.name);
			}
			break;
		case ACTION.Stop:
			break;
		case ACTION.MoveSlowDown:
			break;
		// A kill pays GIFT_COIN_WHEN_KILLED_ENEMY and shows a boss or normal explosion at the
		// render's position before the object is parked and disabled.
		case ACTION.DieAtRoad:
			TheAudioManager.So_Instance._PlayOneShot (m_auEvilDead, 0.3f);
			ThePlayerManager.Instance.iMyCoin += GameConfig.GIFT_COIN_WHEN_KILLED_ENEMY;
			Main_GamePlay.Instance.ShowTextCoin ();
			if (ObjectPollingClass.Instance) {
				if (m_bIsBoss) {
					ObjectPollingClass.Instance.CallObjPolling_Normal (ObjectPollingClass.POLLING.Smock_Boss_Die, m_tranRender.position, 1f);
					TheAudioManager.So_Instance.Sound_BossExploision ();
				} else {
					ObjectPollingClass.Instance.Call_EffectEvilExploision (m_tranRender.position);
				}
			}
			gameObject.transform.position = GameConfig.SAFE_POSTION;

			gameObject.SetActive (false);
			break;
		// Reaching home costs 1 heart, or 5 for a boss.
		case ACTION.DieAtHome:
			TheAudioManager.So_Instance.Sound_DrumSign ();
			if (!m_bIsBoss) {
				ThePlayerManager.Instance.AddHeart (-1);
			} else {
				ThePlayerManager.Instance.AddHeart (-5);
			}

			gameObject.transform.position = GameConfig.SAFE_POSTION;
			
			gameObject.SetActive (false);
			break;
		// The attack clip starts after one second; deactivating the object in the meantime stops
		// the coroutine in Unity.
		case ACTION.Attacking:
			StartCoroutine (IE_PlayAnimationAttack (1f));
			break;
		}
	}

	IEnumerator IE_PlayAnimationAttack(float pTime)
	{
		yield return new WaitForSeconds(pTime);
		if (m_aniAnimator && m_aniAttack) {
			m_aniAnimator.Play (m_aniAttack.name);
		}
	}

	/// <summary>
	/// Clamps health at 0 so the bar never gets a negative scale.
	/// </summary>
	private bool isDie()
	{
		if(m_iBlood <= 0)
		{
			m_iBlood = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Bar width is the health fraction, for example 30 of 120 gives an x scale of 0.25.
	/// </summary>
	private void ShowBarBlood () {
		m_tranBarBlood.GetChild(0).transform.localScale = new Vector3(m_iBlood * 1f / m_iMaxBlood, 1f, 1f);
	}
	
	/// <summary>
	/// pBlood is added, so damage comes in negative: with 50 health, HitBullet(-60) gives -10,
	/// which clamps to 0 and triggers DieAtRoad.
	/// </summary>
	public void HitBullet(int pBlood)
	{
		m_iBlood += pBlood;
		if(isDie())
		{
			m_eAction = ACTION.DieAtRoad;
			SetAction ();
		}
		ShowBarBlood();
	}

	/// <summary>
	/// Step length is deltaTime times speed times TheSupportManager.CO_FREEZE; for example 0.02 s
	/// at speed 2 with a factor of 1 moves 0.04 units.
	/// </summary>
	private void Move()
	{
		m_thisTran.position = Vector3.MoveTowards (m_thisTran.position,
		                                           LIST_MOVING_PATH [m_iIndexMovingPath], Time.deltaTime * m_fSpeed *  TheSupportManager.CO_FREEZE); 
		
		if (m_aniAnimator && m_aniMove) {
			m_aniAnimator.Play(m_aniMove.name);
		}
		
		// The exact comparison works because MoveTowards returns the target itself once it is
		// within one step; the cast to Vector2 ignores z.
		if((Vector2)m_thisTran.position == LIST_MOVING_PATH[m_iIndexMovingPath])
		{
			if(m_iIndexMovingPath == LIST_MOVING_PATH.Count - 1)
			{
				m_thisTran.position = GameConfig.SAFE_POSTION;
				SetEvil_DieAtHome();
			}else
			{
				m_iIndexMovingPath ++;
				Rotation(LIST_MOVING_PATH[m_iIndexMovingPath]);
			}
		}
	}

	/// <summary>
	/// Turns the render 180 degrees about Y when the next point lies to the right, and resets it
	/// otherwise.
	/// </summary>
	private void Rotation(Vector2 pTarget)
	{
		if(pTarget.x > m_thisTran.position.x)
		{
			m_tranRender.eulerAngles = new Vector3(0,180,0);
		}else
		{
			m_tranRender.eulerAngles = Vector3.zero;
		}
	}

	public void SetEvil_DieAtRoad()
	{
		m_eAction = ACTION.DieAtRoad;
		SetAction ();
	}
	public void SetEvil_DieAtHome()
	{
		m_eAction = ACTION.DieAtHome;
		SetAction ();
	}
	public void SetEvil_Acttack()
	{
		m_eAction = ACTION.Attacking;
		SetAction ();
	}
	public void SetEvil_Move()
	{
		m_eAction = ACTION.Moving;
		SetAction ();
	}
	public void SetEvil_Stop()
	{
		m_eAction = ACTION.Stop;
		SetAction ();
	}

	private void BornChild(int pNumber)
	{
		if(!m_bIsMotherBornChilds)
		{
			return;
		}
		
		for (int i = 0; i < pNumber; i ++) {
			GameObject go = Instantiate(m_objBornEvil, m_thisTran.position, Quaternion.identity);
			go.GetComponent<EnemyClass>().m_iIndexMovingPath = m_iIndexMovingPath;
			go.GetComponent<EnemyClass>().m_eMovingPath = m_eMovingPath;
		}
	}

	public void SpeedAnimation(float pSpeed)
	{
		if (m_aniAnimator)
			m_aniAnimator.speed = pSpeed;
	}
}
