/*
 * Carries out a hero's four kinds of shot at the enemy the hero has targeted, read from the
 * TheHeroMainCode found two levels up in Start. Each shot does nothing unless the game is playing,
 * and with no target it only plays the attack sound. Magic and arrow shots send a pooled bullet
 * toward the target. Gun and rock shots show an effect and deal damage at once through
 * EnemyClass.HitBullet. Damage is always passed negated, since HitBullet adds its argument to
 * health.
 */
using UnityEngine;

public class HeroShot : MonoBehaviour {

	private TheHeroMainCode m_TheHero;

	// Use this for initialization
	void Start () {
		// The hero component sits on this object's grandparent.
		m_TheHero = transform.parent.parent.GetComponent<TheHeroMainCode>();
	}

	public void HeroMagicShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (m_TheHero.m_auAttack, 1f);

		if(m_TheHero.m_pEnemy)
		{
			// The pooled bullet is given the target's transform and the negated damage.
			ObjectPollingClass.Instance.CallObjPolling_BulletHeros(ObjectPollingClass.POLLING.Bullet_Hero_Magic,
			                                                       m_TheHero.m_tranStartingBullet.position,
			                                                       m_TheHero.m_pEnemy.transform,
			                                                       -m_TheHero.m_iDamageBow);
		}



	}

	public void HeroArrowShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (m_TheHero.m_auAttack, 1f);

		if(m_TheHero.m_pEnemy)
		{
			ObjectPollingClass.Instance.CallObjPolling_BulletHeros (ObjectPollingClass.POLLING.Bullet_Hero_Arrow, 
			                                                       m_TheHero.m_tranStartingBullet.position,
			                                                       m_TheHero.m_pEnemy.transform,
			                                                       -m_TheHero.m_iDamageBow);
		}
	}

	public void HeroGunShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (m_TheHero.m_auAttack, 1f);

		if(m_TheHero.m_pEnemy)
		{
			ObjectPollingClass.Instance.CallObjPolling_Normal(
				ObjectPollingClass.POLLING.Eff_ExploisionOfBulletMine, 
				m_TheHero.m_pEnemy.transform.position, 2f);
			
			// Damage lands on the same call, with no projectile flight.
			m_TheHero.m_pEnemy.GetComponent<EnemyClass>().HitBullet(-m_TheHero.m_iDamageBow);
			
		}
	}

	public void HeroRockShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (m_TheHero.m_auAttack, 1f);
		
		if(m_TheHero.m_pEnemy)
		{
			ObjectPollingClass.Instance.CallObjPolling_Normal(
				ObjectPollingClass.POLLING.Bullet_Hero_Rock, 
				m_TheHero.m_pEnemy.transform.position, 1f);


			m_TheHero.m_pEnemy.GetComponent<EnemyClass>().HitBullet(-m_TheHero.m_iDamageBow);
		}
	}
}
