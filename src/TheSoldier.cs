/*
 * Each frame, moves the object in the XY plane toward the assigned enemy, and plays the attack
 * animation once the two positions coincide. Movement pauses while the enemy is missing or
 * inactive. Start caches the transform, takes the Animator from two children deep, nudges the
 * first child diagonally by a random amount and plays idle. Enabling plays a ready sound;
 * disabling plays a death sound and requests an explosion effect at the render child's position.
 */
using UnityEngine;

public class TheSoldier : MonoBehaviour
{
	public float m_fSpeed;
	public AnimationClip m_aniIdel;
	public AnimationClip m_aniMove;
	public AnimationClip m_aniAttack;
	
	private Animator m_animator;
	private Transform m_tranThis;

	private Transform m_tranRender;

	public Transform m_pEnemy;
	public Transform m_tranBarBlood;

	void Start () 
	{
		m_tranThis = transform; 

		// Assumes the first child itself has a child holding the Animator; GetChild throws if
		// either level is missing.
		m_animator = m_tranThis.GetChild (0).GetChild (0).GetComponent<Animator> ();

		m_tranRender = m_tranThis.GetChild (0);

		// One random value is used for both x and y, so the offset lies on the diagonal; for
		// example, 0.25 gives (0.25, 0.25, 0).
		m_tranRender.localPosition += new Vector3 (1, 1, 0) * Random.Range (-0.4f, 0.4f);

		Ani_Idel ();

	}

	void Update () 
	{
		Hero_Move (m_pEnemy);
	}

	public void Ani_Idel()
	{
		m_animator.Play (m_aniIdel.name);
	}

	private void Hero_Move(Transform pTranEnemy)
	{
		if (!pTranEnemy || !pTranEnemy.gameObject.activeInHierarchy)
			return;

		// Only x and y are compared. Vector2.MoveTowards never overshoots, so exact equality is
		// reached. Assigning the Vector2 result also sets z to 0.
		if ((Vector2)m_tranThis.position != (Vector2)pTranEnemy.position) {

			m_tranThis.position = Vector2.MoveTowards (
				m_tranThis.position,
				pTranEnemy.position,
				Time.deltaTime * m_fSpeed	
			);

		} else {
			// Runs every frame while the positions coincide, so the attack is requested again on
			// each frame.
			Ani_Attack (pTranEnemy);
		}
	}

	public void Ani_Move()
	{
		// Faces right with zero rotation when the enemy is further right, and otherwise flips 180
		// degrees about Y. Unlike Ani_Attack, it reads the m_pEnemy field without a null check.
		if(m_tranRender.position.x < m_pEnemy.position.x)
		{
			m_tranRender.eulerAngles = Vector3.zero ;
		}
		else
		{
			m_tranRender.eulerAngles = new Vector3 (0, 180, 0);
		}
		
		m_animator.Play (m_aniMove.name);
	}

	private void Ani_Attack(Transform pTranEnemy)
	{
		// Attacks only while the game status is Playing; otherwise the soldier just stays in
		// place.
		if (TheGameStatusManager.Instance.m_eGameStatus != TheGameStatusManager.GAME_STATUS.Playing)
			return;

		if (pTranEnemy) {
			if (m_tranRender.position.x < pTranEnemy.position.x) {
				m_tranRender.eulerAngles = Vector3.zero;
			} else {
				m_tranRender.eulerAngles = new Vector3 (0, 180, 0);
			}
			
			m_animator.Play (m_aniAttack.name);
		}
	}

	void OnDisable()
	{
		TheAudioManager.So_Instance.Sound_SoldierDie ();
		// Any exception from the effect request is ignored, so the disable still completes after
		// the sound.
		try{
			ObjectPollingClass.Instance.Call_EffectEvilExploision(m_tranRender.position);
		}
		catch{
		}
		
	}

	void OnEnable()
	{
		TheAudioManager.So_Instance.Sound_SoldierReady ();
	}

}
