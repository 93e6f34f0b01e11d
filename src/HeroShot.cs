using UnityEngine;

/// <summary>
/// Animation event target; the hero script sits two levels up the hierarchy, on the parent's
/// parent.
/// </summary>
public class HeroShot : MonoBehaviour {

	private TheHeroMainCode pTheheroMainCode;

	// Use this for initialization
	void Start () {
		pTheheroMainCode = transform.parent.parent.GetComponent<TheHeroMainCode>();
	}

	public void HeroMagicShot()
	{
		// Shots fired while the game is not playing make no sound and do no damage.
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (pTheheroMainCode.m_auAttack, 1f);

		if(pTheheroMainCode.m_pEnemy)
		{
			// Damage is passed negated because HitBullet adds its argument to health.
			ObjectPollingClass.Instance.CallObjPolling_BulletHeros(ObjectPollingClass.POLLING.Bullet_Hero_Magic,
			                                                       pTheheroMainCode.m_tranStartingBullet.position,
			                                                       pTheheroMainCode.m_pEnemy.transform,
			                                                       -pTheheroMainCode.m_iDamageBow);
		}



	}

	public void HeroArrowShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (pTheheroMainCode.m_auAttack, 1f);

		if(pTheheroMainCode.m_pEnemy)
		{
			ObjectPollingClass.Instance.CallObjPolling_BulletHeros (ObjectPollingClass.POLLING.Bullet_Hero_Arrow, 
			                                                       pTheheroMainCode.m_tranStartingBullet.position,
			                                                       pTheheroMainCode.m_pEnemy.transform,
			                                                       -pTheheroMainCode.m_iDamageBow);
		}
	}

	public void HeroGunShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (pTheheroMainCode.m_auAttack, 1f);

		if(pTheheroMainCode.m_pEnemy)
		{
			// Gun and rock shots hurt the target at once; the spawned object is only an effect.
			ObjectPollingClass.Instance.CallObjPolling_Normal(
				ObjectPollingClass.POLLING.Eff_ExploisionOfBulletMine, 
				pTheheroMainCode.m_pEnemy.transform.position, 2f);
			
			pTheheroMainCode.m_pEnemy.GetComponent<EnemyClass>().HitBullet(-pTheheroMainCode.m_iDamageBow);
			
		}
	}

	public void HeroRockShot()
	{
		if (!TheGameStatusManager.Instance.isPlaying ()) {
			return;
		}

		TheAudioManager.So_Instance._PlayOneShot (pTheheroMainCode.m_auAttack, 1f);
		
		if(pTheheroMainCode.m_pEnemy)
		{
			ObjectPollingClass.Instance.CallObjPolling_Normal(
				ObjectPollingClass.POLLING.Bullet_Hero_Rock, 
				pTheheroMainCode.m_pEnemy.transform.position, 1f);


			pTheheroMainCode.m_pEnemy.GetComponent<EnemyClass>().HitBullet(-pTheheroMainCode.m_iDamageBow);
		}
	}
}
