/*
 * Pre-makes pools of inactive copies for bullets and effects and reuses them by switching the
 * first inactive copy back on. LIST_OBJ_POLLING is indexed by the POLLING value cast to int, so
 * its entries must follow the enum's order. The pools exist only after this component's Start has
 * run. A request made while every copy in a pool is active does nothing. A copy becomes available
 * again once something deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;



public class ObjectPollingClass: MonoBehaviour
{
		public enum POLLING
		{
				Bullet_Stone,
				Bullet_Magic,
				Bullet_Bow,
				Bullet_Mine,
				Cracking,
				Eff_ExploisionOfBulletMine,
				Eff_SmokeOfCompleteBuildingTower,
				Eff_ThunderOfSkillThunder,
				Eff_HitBulletMagic,
				Eff_Blood,
				Bullet_Hero_Magic,
				Bullet_Hero_Arrow,
				Skull_Up,
				Bullet_Hero_Gun,
				Bullet_Hero_Rock,
				Smock_Boss_Die

				
		}
		/// <summary>
		/// Configured per pool in the inspector; Init creates iNumberOfPolling copies of obj into
		/// arrPolling.
		/// </summary>
		[System.Serializable]
		public struct OBJECT_POLING_INFO
	{
				public  POLLING ePolling;
				public GameObject obj;
				public int iNumberOfPolling;
				public GameObject[] arrPolling;

	}

		
		public static ObjectPollingClass Instance;
		public List<OBJECT_POLING_INFO> LIST_OBJ_POLLING;
		public GameObject m_objZombieExploision;
		public GameObject[] m_arrZombieExploision;
		public GameObject m_objBowDetail;
		public GameObject[] m_arrBowDetail;

		void Awake()
		{
				Instance=this;
		}

		void Start()
		{
				Init();

				//other
				m_arrZombieExploision=new GameObject[10];
				Init_ObjectPolling(m_objZombieExploision,m_arrZombieExploision);
				m_arrBowDetail=new GameObject[3];
				Init_ObjectPolling(m_objBowDetail,m_arrBowDetail);
		}
	
		void Init()
		{
				OBJECT_POLING_INFO _info;
				for(int i=0;i<LIST_OBJ_POLLING.Count;i++)
				{
						// The struct is copied out of the list, given its array and written back;
						// without the write-back, the list entry would keep a null arrPolling.
						_info =LIST_OBJ_POLLING[i];
						_info.arrPolling=new GameObject[_info.iNumberOfPolling];
						Init_ObjectPolling(_info.obj,_info.arrPolling);
						LIST_OBJ_POLLING[i]=_info;
				}
		}
		public void CallObjPolling_Normal(POLLING ePolling,Vector2 pPos,float pScale=1)
		{
				OBJECT_POLING_INFO _info=LIST_OBJ_POLLING[(int)ePolling];
				// Scans from index 0 and uses the first inactive copy; if all copies are active,
				// the call is dropped.
				for(int i=0;i<_info.arrPolling.Length;i++)
				{
						if(!_info.arrPolling[i].activeInHierarchy)
						{
								_info.arrPolling[i].SetActive(true);
								_info.arrPolling[i].transform.localScale=Vector3.one*pScale;
								_info.arrPolling[i].transform.position=pPos;
								break;
						}
				}
		}
	
		public void CallObjPolling_Bullet(POLLING ePolling,Vector2 pPos,Transform pTargetEnemy,int pDam)
		{
				OBJECT_POLING_INFO _info=LIST_OBJ_POLLING[(int)ePolling];
				for(int i=0;i<_info.arrPolling.Length;i++)
				{
						if(!_info.arrPolling[i].activeInHierarchy)
						{
								_info.arrPolling[i].SetActive(true);
								_info.arrPolling[i].transform.position=pPos;
								// With a null target, the bullet is left active at pPos and its
								// target, damage and Init are not set.
								if(!pTargetEnemy) return;
								_info.arrPolling[i].GetComponent<BulletClass>().m_TargetEnemy=pTargetEnemy;
								_info.arrPolling[i].GetComponent<BulletClass>().m_iDam=pDam;
								_info.arrPolling[i].GetComponent<BulletClass>().Init();
								break;
						}
				}
		}
	
		public void CallObjPolling_BulletHeros(POLLING ePolling,Vector2 pPos,Transform pTargetEnemy,int pDam)
		{
				OBJECT_POLING_INFO _info=LIST_OBJ_POLLING[(int)ePolling];
				for(int i=0;i<_info.arrPolling.Length;i++)
				{
						if(!_info.arrPolling[i].activeInHierarchy)
						{
								_info.arrPolling[i].SetActive(true);
								_info.arrPolling[i].transform.position=pPos;
								if(!pTargetEnemy) return;
								_info.arrPolling[i].GetComponent<BulletOfHeroes>().m_tranEnemy=pTargetEnemy;
								_info.arrPolling[i].GetComponent<BulletOfHeroes>().m_iDamage=pDam;
								break;
						}
				}
		}

		public void Init_ObjectPolling(GameObject pGameoject,GameObject[] pArray)
		{
				for(int i=0;i<pArray.Length;i++)
				{
						// New objects are made far off screen at the safe position and start inactive.
						pArray[i]=Instantiate(pGameoject,GameConfig.SAFE_POSTION,Quaternion.identity);
						pArray[i].SetActive(false);
						pArray[i].transform.SetParent(transform);
				}
		}

		public void Call_EffectEvilExploision(Vector2 pPos)
		{
				for(int i=0;i<m_arrZombieExploision.Length;i++)
				{
						if(!m_arrZombieExploision[i].activeInHierarchy)
						{
								m_arrZombieExploision[i].SetActive(true);
								m_arrZombieExploision[i].transform.position=pPos;
								// Random.Range with int bounds excludes 2, so the effect appears
								// either normal or mirrored about y, with even odds.
								switch(Random.Range(0,2))
								{
								case 0:
										m_arrZombieExploision[i].transform.eulerAngles=Vector3.zero;
										break;
								case 1:
										m_arrZombieExploision[i].transform.eulerAngles=new Vector3(0,180,0);
										break;
								}
								break;
						}
				}
		}
		public void Call_EffectBowDetail(Vector2 pPos,Vector3 pQuatonion)
		{
				for(int i=0;i<m_arrBowDetail.Length;i++)
				{
						if(!m_arrBowDetail[i].activeInHierarchy)
						{
								m_arrBowDetail[i].SetActive(true);
								m_arrBowDetail[i].transform.position=pPos;
								m_arrBowDetail[i].transform.eulerAngles=pQuatonion;
								break;
						}
				}
		}
		public void TurnOff_EffThunder()
		{
				OBJECT_POLING_INFO _info=LIST_OBJ_POLLING[(int)POLLING.Eff_ThunderOfSkillThunder];
				for(int i=0;i<_info.arrPolling.Length;i++)
				{
						// Null entries, such as destroyed copies, are skipped.
						if(_info.arrPolling[i])
							_info.arrPolling[i].SetActive(false);
				}
		}

}
