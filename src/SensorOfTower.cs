/*
 * Trigger sensor on a tower's child object that keeps the parent TheTowerMainCode enemy list in
 * step with isEnemy objects in range. An enemy that leaves is told to move again, stops being the
 * tower's target if it was, and is removed from the list.
 */
using UnityEngine;



public class SensorOfTower: MonoBehaviour
{
		private TheTowerMainCode m_TheTower;
	
		void Start()
		{
				m_TheTower=transform.parent.GetComponent<TheTowerMainCode>();
		}

		void OnTriggerEnter2D(Collider2D other)
		{
				if(other.tag=="isEnemy")
				{
						m_TheTower.LIST_ENEMY.Add(other.gameObject);
				}
		}
		void OnTriggerExit2D(Collider2D other)
		{
				if(other.tag=="isEnemy")
				{
						//turn on move
						other.GetComponent<EnemyClass>().SetEvil_Move();
						//check equalobj
						if(other.gameObject==m_TheTower.m_objEnemyTarget)
							m_TheTower.m_objEnemyTarget=null;
						
						m_TheTower.LIST_ENEMY.Remove(other.gameObject);
				}
		}
}
