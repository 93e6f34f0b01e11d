/*
 * Flies the render child straight toward the target, deals negated damage on arrival, then
 * deactivates.
 */
using UnityEngine;

public class BulletMagic : MonoBehaviour {


	public float m_fSpeed;
	public Transform m_tranRender;
	public Transform m_tranTargetEnemy;

	Vector2  m_vTarget;
	public int m_iDam;

	public void Init()
	{
		m_tranRender.localPosition = Vector2.zero;
	}

	void Update () 
	{
		// A destroyed target or one at GameConfig.SAFE_POSTION is not followed and the last point
		// is kept; on arrival a destroyed target takes no damage.
		if (m_tranTargetEnemy && (Vector2)m_tranTargetEnemy.position != GameConfig.SAFE_POSTION) {
			m_vTarget=m_tranTargetEnemy.position;
		}

		m_tranRender.position = Vector2.MoveTowards (m_tranRender.position, m_vTarget, Time.deltaTime *m_fSpeed);

		if ((Vector2)m_tranRender.position == m_vTarget)
		{
			if(m_tranTargetEnemy)
			{
				m_tranTargetEnemy.GetComponent<EnemyClass> ().HitBullet (-m_iDam);
			}
			gameObject.SetActive (false);

		}
	}
}
