/*
 * Moves a pooled tower projectile along a curve toward an enemy, damages it on arrival and
 * deactivates, and each deactivation spawns a type-specific sound or effect. Init must run first:
 * it caches the target point and pushes the guide transform m_Road away from the bullet. Each
 * Update pulls m_Road toward the target and the visible m_tranRender toward m_Road, so the render
 * lags behind and bends its path.
 */
using UnityEngine;

public class BulletClass : MonoBehaviour {

	public TYPE m_eBulletType;
	public Transform m_tranRender;

	public Transform m_Road;
	public Transform m_TargetEnemy;


	Vector2 m_vTargetEnemy;

	public float m_iSpeed;
	public int m_iDam;

	Vector3 m_vMoveDirection;
	float m_fAngle;
	Quaternion m_quaGoalDirection;


	public enum TYPE  
	{
		Store,
		Mine,
		Bow,
		Magic,
	}


	/// <summary>
	/// Example: a target 3 units away puts m_Road at local (0, 6), while a Magic bullet gets (0,
	/// -6.2), so it curves the opposite way.
	/// </summary>
	public void Init()
	{
		m_vTargetEnemy = m_TargetEnemy.position;
		m_tranRender.localPosition = Vector2.zero;
		m_tranRender.eulerAngles=Vector3.zero;


		if (m_eBulletType == TYPE.Magic) {
			m_Road.localPosition=new Vector2(0,-2*(Vector2.Distance(transform.position,m_TargetEnemy.position)+0.1f));
		} else {
			m_Road.localPosition=new Vector2(0,2*Vector2.Distance(transform.position,m_TargetEnemy.position));
		}
	}


	void Update () 
	{
		// When this check fails, the last cached point is kept, so the bullet still lands where
		// the target was.
		if (Main_GamePlay.Instance.InPlaceCameraRendere (m_TargetEnemy)) {
			m_vTargetEnemy = m_TargetEnemy.position;
		}

		if (m_eBulletType == TYPE.Bow) {
			Rotation();
		}

		m_Road.position = Vector2.MoveTowards (m_Road.position, m_vTargetEnemy, 5 * Time.deltaTime*m_iSpeed);
		m_tranRender.position = Vector2.MoveTowards (m_tranRender.position, m_Road.position, 3 * Time.deltaTime*m_iSpeed);

		// A hit needs both the render on m_Road and m_Road on the target point, and the damage is
		// passed to HitBullet negated.
		if (m_tranRender.position ==m_Road.position && (Vector2)m_Road.position == m_vTargetEnemy) {
			if (Main_GamePlay.Instance.InPlaceCameraRendere (m_TargetEnemy)) {
				m_TargetEnemy.GetComponent<EnemyClass> ().HitBullet (-m_iDam);
			}
			gameObject.SetActive (false);
		}


	}

	/// <summary>
	/// Runs on every deactivation, including the one after a hit, so effects play whether or not
	/// damage was applied.
	/// </summary>
	void OnDisable()
	{
		switch (m_eBulletType) {
		case TYPE.Store:
			TheAudioManager.So_Instance.Sound_Store ();
			ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Cracking,m_Road.position,0.7f);
			break;
		case TYPE.Mine:
			TheAudioManager.So_Instance.Sound_Exploision ();
			ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Eff_ExploisionOfBulletMine,m_tranRender.position,1f);
			ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Cracking,m_Road.position,1.2f);
			break;
		case TYPE.Bow:
			if(!Main_GamePlay.Instance.InPlaceCameraRendere(m_TargetEnemy))
			{
				ObjectPollingClass.Instance.Call_EffectBowDetail(m_tranRender.position,m_tranRender.eulerAngles);
			}else{
				ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Eff_Blood,m_tranRender.position,1f);
			}
			break;
		case TYPE.Magic:
			ObjectPollingClass.Instance.CallObjPolling_Normal(ObjectPollingClass.POLLING.Eff_HitBulletMagic ,(Vector2)m_tranRender.position+ Random.Range(-0.1f,0.1f)*Vector2.one,1f);
			break;
	
		}
	}

	/// <summary>
	/// Faces the render along the render-minus-road vector plus 90 degrees; with the road directly
	/// to the right, atan2 gives 180 and the goal is 270. The Lerp factor 30*deltaTime is about 0.5
	/// at 60 fps.
	/// </summary>
	void Rotation()
	{
		m_vMoveDirection = m_tranRender.position - m_Road.position ;
		if (m_vMoveDirection != Vector3.zero)
		{
			m_fAngle = Mathf.Atan2 (m_vMoveDirection.y, m_vMoveDirection.x) * Mathf.Rad2Deg+90;
			m_quaGoalDirection = Quaternion.AngleAxis(m_fAngle , Vector3.forward);
		}
		if (m_tranRender.rotation != m_quaGoalDirection)
		{
			m_tranRender.rotation = Quaternion.Lerp(m_tranRender.rotation, m_quaGoalDirection, Time.deltaTime * 30);
		}

	}
}
