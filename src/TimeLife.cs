/*
 * Countdown that restarts from m_fTimeLife on each enable and, on reaching zero, either
 * deactivates or destroys the object, depending on m_eType.
 */
using UnityEngine;

public class TimeLife : MonoBehaviour 
{
	public enum TYPE
	{
		SetActive,
		Destroy
	}

	public float m_fTimeLife;
	private float m_fCountTime;

	public TYPE m_eType;

	void Update ()
	{
		m_fCountTime -= Time.deltaTime;

		if (m_fCountTime <= 0) {
			switch (m_eType) {
			case TYPE.SetActive:
				this.gameObject.SetActive (false);
				break;

			case TYPE.Destroy:
				Destroy (this.gameObject);
				break;
			}
		}
	}

	void OnEnable()
	{
		m_fCountTime = m_fTimeLife;
	}
}
