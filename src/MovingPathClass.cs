/*
 * Adds the world positions of this object's children, in hierarchy order, to the level's waypoint
 * list for the road chosen in the inspector. A road value with no case adds nothing.
 * EnemyClass.Init reads the first entry of these lists, so they must be filled before enemies
 * spawn.
 */
using UnityEngine;

public class MovingPathClass : MonoBehaviour {
	public TheLevelManager.MOVING_PATH M_eMovingPath;
	void Start()
	{
		switch(M_eMovingPath)
		{
		case TheLevelManager.MOVING_PATH.Road_1:
			AddPosToList (TheLevel.Instance.LIST_MOVING_PATH_1);
			break;
		case TheLevelManager.MOVING_PATH.Road_2:
			AddPosToList (TheLevel.Instance.LIST_MOVING_PATH_2);
			break;
		case TheLevelManager.MOVING_PATH.Road_3:
			AddPosToList (TheLevel.Instance.LIST_MOVING_PATH_3);
			break;
		case TheLevelManager.MOVING_PATH.Road_4:
			AddPosToList (TheLevel.Instance.LIST_MOVING_PATH_4);
			break;
		}
	}
	
	private void AddPosToList(System.Collections.Generic.List<Vector2> pList)
	{
		for (int i = 0; i < transform.childCount; i ++) {
			pList.Add(transform.GetChild(i).position);
		}
	}
}
