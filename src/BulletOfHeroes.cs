/*
 * Homes a hero's projectile onto a moving enemy while the game is playing, rotating it to face its
 * path. Within 0.2 units it damages the enemy, spawns a hero-specific effect and deactivates. A
 * missing or inactive enemy deactivates it without a hit.
 */
using UnityEngine;

public class BulletOfHeroes : MonoBehaviour {
	public TheHeroManager.HERO m_eHero;

	public float m_fSpeed;  
	public int m_iDamage;
	public Transform m_tranEnemy;
	public Transform m_tranThis;
	public Vector2 m_vStartingPos;

	Vector3 m_vMoveDirection;
	float m_fAngle;
	Quaternion m_quaGoalDirection;

	void Start () {
		m_tranThis = transform;
	}

	void Update()
	{
		// Returning here freezes the bullet in place while play is not running.
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		if (m_tranEnemy && m_tranEnemy.gameObject.activeInHierarchy) {

			Rotation ();

			if (Vector2.Distance (m_tranThis.position, m_tranEnemy.position) > 0.2f) {
				m_tranThis.position = Vector2.MoveTowards (m_tranThis.position, m_tranEnemy.position, m_fSpeed * Time.deltaTime);
 
			} else {
				// can damage
				if (m_tranEnemy&& m_tranEnemy.gameObject.activeInHierarchy) {
					m_tranEnemy.GetComponent<EnemyClass> ().HitBullet (m_iDamage);		
				}

				// effect 
				switch (m_eHero) {
				case TheHeroManager.HERO.Hero_Arrow:
					ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Eff_Blood, m_tranThis.position, 1.2f);
					break;
				case TheHeroManager.HERO.Hero_Magic:
				ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Eff_ExploisionOfBulletMine, m_tranThis.position, 1.2f);
					break;
				}
				gameObject.SetActive (false);
			}
		} else {
			gameObject.SetActive (false);
		}
	}

	void Rotation()
	{
		// The vector runs from enemy to bullet, so the +90 offset is applied to the reverse of the
		// travel direction; the Lerp at 30*deltaTime becomes a full snap once deltaTime reaches
		// 1/30.
		m_vMoveDirection = m_tranThis.position - m_tranEnemy.position ;
		if (m_vMoveDirection != Vector3.zero)
		{
			m_fAngle = Mathf.Atan2 (m_vMoveDirection.y, m_vMoveDirection.x) * Mathf.Rad2Deg+90;
			m_quaGoalDirection = Quaternion.AngleAxis(m_fAngle , Vector3.forward);
		}
		if (m_tranThis.rotation != m_quaGoalDirection)
		{
			m_tranThis.rotation = Quaternion.Lerp(m_tranThis.rotation, m_quaGoalDirection, Time.deltaTime * 30);
		}

	}
}
