/*
 * Shows a building site that counts down m_fTimeWaitting seconds while its bar shrinks, then puts
 * the finished tower in place and hides itself. OnEnable restarts the count, so one site object
 * can be enabled again for each new build.
 */
using UnityEngine;
using System.Collections;

public class Pre_BuildingTower : MonoBehaviour {
	public GameObject pTower;
	public GameObject m_pbjBarWaitter;
	public float m_fTimeWaitting = 2f;
	private float m_fCountTime;

	void OnEnable()
	{
		TheAudioManager.So_Instance.Sound_BuildingTower ();
		m_pbjBarWaitter.transform.localScale = Vector3.one;
		m_fCountTime = m_fTimeWaitting;
	}
	IEnumerator IE_BuildingTower(GameObject pTower)
	{
		yield return new WaitForSeconds(m_fTimeWaitting);
		GameObject pGo = Instantiate (pTower, transform.position, Quaternion.identity);
		pGo.transform.SetParent(Main_GamePlay.Instance.SPACE_CONTAINER);
		TheAudioManager.So_Instance.Sound_BuildingTowerComplete ();
		ObjectPollingClass.Instance.CallObjPolling_Normal (ObjectPollingClass.POLLING.Eff_SmokeOfCompleteBuildingTower, transform.position, 1f);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// The bar scales from 1 down to 0; with a 2 s wait, 0.5 s in it is at 0.75.
	/// </summary>
	void Update () {
		m_fCountTime -= Time.deltaTime;
		m_pbjBarWaitter.transform.localScale = new Vector3(m_fCountTime / m_fTimeWaitting, 1, 1);
		if(m_fCountTime <= 0)
		{
			// The new tower goes under SPACE_CONTAINER, and the site disables itself so Update
			// stops.
			GameObject pGo = Instantiate (pTower, transform.position, Quaternion.identity);
			pGo.transform.SetParent(Main_GamePlay.Instance.SPACE_CONTAINER);
			TheAudioManager.So_Instance.Sound_BuildingTowerComplete ();
			ObjectPollingClass.Instance.CallObjPolling_Normal (ObjectPollingClass.POLLING.Eff_SmokeOfCompleteBuildingTower, transform.position, 1f);
			gameObject.SetActive (false);
		}
	}
}
