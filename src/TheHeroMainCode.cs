/*
 * Runs a summoned hero. Start looks up the hero's config entry by m_eHero and copies its range,
 * lifetime, reload, damage and sounds from it. While the game is playing, Update counts the
 * lifetime down and destroys the hero at zero. It also keeps one on-screen target taken from
 * LIST_ENEMY and plays the attack animation facing that target. On disable it plays the death
 * sound and sends an on-screen target back to moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheHeroMainCode : MonoBehaviour {


	public TheHeroManager.HERO m_eHero;

	/// <summary>
	/// Candidate targets. This class only reads entries from it and removes off-screen ones.
	/// </summary>
	public List<GameObject> LIST_ENEMY;

	public AnimationClip m_aniIdel, m_aniMove, m_aniAttack;
	private Animator m_animator;
	private Transform m_tranThis, m_tranRender;

	public Transform m_tranStartingBullet;

	public GameObject m_pEnemy;

	public float m_iDistance;

	public float m_iTimeLife;

	public float m_iTimeReload;

	public int m_iDamageBow;

	public AudioClip m_auAttack, m_auInit, m_auDie;



	// Use this for initialization
	void Start () {
		m_tranThis = transform;
		// Child 0 holds the visuals. Its first child carries the Animator, which must exist before
		// Hero_Idel runs.
		m_animator = m_tranThis.GetChild (0).GetChild (0).GetComponent<Animator> ();

		m_tranRender = m_tranThis.GetChild (0);

		Hero_Idel ();

	
		for (int i = 0; i < TheHeroManager.Instance.LIST_HERO_IN_GAME.Count; i++) {
			
			// The first entry whose type matches wins. If none matches, the inspector values stay
			// as they are.
			if(m_eHero == TheHeroManager.Instance.LIST_HERO_IN_GAME[i].eHero)
			{
				m_iDistance = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].eHero_Distance;
				
				// Child 1's circle collider radius is set to the hero's range.
				m_tranThis.GetChild(1).GetComponent<CircleCollider2D>().radius = m_iDistance;
				
				m_iTimeLife = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].eHero_TimeLife;
				
				
				m_iTimeReload = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].eHero_TimeReload;
				
				m_iDamageBow = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].eHero_Damege_Bow;

				m_auInit = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].auHeroInit;

				m_auAttack = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].auHeroAttack;

				m_auDie = TheHeroManager.Instance.LIST_HERO_IN_GAME[i].auHeroDie;

				break;

			}
			
		}

		TheAudioManager.So_Instance._PlayOneShot (m_auInit, 0.7f);

	}
	
	// Update is called once per frame
	void Update () {

		if (!TheGameStatusManager.Instance.isPlaying())
			return;

		TimeLifeHero ();

		if (m_pEnemy == null) {

			Hero_Idel();

			if (LIST_ENEMY.Count == 0)
				return;
			
			// Takes the first enemy still inside the camera view. Removing an entry shifts the
			// next one into slot i, and the increment then passes over it until a later frame.
			for (int i = 0; i < LIST_ENEMY.Count; i++) {
				if (Main_GamePlay.Instance.InPlaceCameraRendere (LIST_ENEMY [i].transform)) {
					m_pEnemy = LIST_ENEMY [i];
					break;
				} else {
					LIST_ENEMY.Remove (LIST_ENEMY [i]);
				}
			}
		} else {

			// A target that leaves the camera view is dropped, and a new one is picked on the next
			// frame.
			if(Main_GamePlay.Instance.InPlaceCameraRendere(m_pEnemy.transform))
				Hero_Attack();
			else
			{
				Hero_Idel();

				m_pEnemy = null;
			}
		}

	}





	void TimeLifeHero ()
	{
		if (TheGameStatusManager.Instance.m_eGameStatus == TheGameStatusManager.GAME_STATUS.Playing) {
						m_iTimeLife -= Time.deltaTime;
				}
				
		// Example: a lifetime of 10 s lasts about 10 s of playing time, then a skull effect spawns
		// from the pool and the hero is destroyed.
		if (m_iTimeLife <= 0) {

						ObjectPollingClass.Instance.CallObjPolling_Normal (ObjectPollingClass.POLLING.Skull_Up, m_tranThis.position, 1);

						Destroy (gameObject);

				}
	}





	void Hero_Idel ()
	{
		m_animator.Play (m_aniIdel.name);
	}





	void Hero_Attack ()
	{
		// Facing is set by rotating the render child 180° about Y when the enemy lies to the left.
		if (m_tranThis.position.x > m_pEnemy.transform.position.x) {

						m_tranRender.eulerAngles = new Vector3 (0, 180, 0);

				} else {

						m_tranRender.eulerAngles = Vector3.zero;
				}

		m_animator.Play (m_aniAttack.name);
	}




	void OnDisable ()
	{
		TheAudioManager.So_Instance._PlayOneShot (m_auDie, 1);
		
		// A target still on screen is sent back to moving, so it does not stay held by a hero that
		// is gone.
		if (m_pEnemy && Main_GamePlay.Instance.InPlaceCameraRendere(m_pEnemy.transform))
			m_pEnemy.GetComponent<EnemyClass> ().SetEvil_Move ();

	}

}
