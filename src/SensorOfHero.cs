/*
 * Trigger sensor on a hero's child object. It adds entering isEnemy objects to the parent
 * TheHeroMainCode list and makes the first one the target when none is set. On exit it removes the
 * enemy and clears the target if it was that enemy.
 */
using UnityEngine;



public class SensorOfHero: MonoBehaviour
{

		private TheHeroMainCode m_TheHero;
		
		void Start()
		{
				m_TheHero=transform.parent.GetComponent<TheHeroMainCode>();
		}

		void OnTriggerEnter2D(Collider2D other)
		{
				if(other.tag=="isEnemy")
				{
						m_TheHero.LIST_ENEMY.Add(other.gameObject);
						if(m_TheHero.m_pEnemy==null)
							m_TheHero.m_pEnemy=other.gameObject;
						
				}
		}
		void OnTriggerExit2D(Collider2D other)
		{
				if(other.tag=="isEnemy")
				{
						m_TheHero.LIST_ENEMY.Remove(other.gameObject);
						if(m_TheHero.m_pEnemy && other.gameObject==m_TheHero.m_pEnemy.gameObject)
					{
							m_TheHero.m_pEnemy=null;
					}
				}
		}
}
