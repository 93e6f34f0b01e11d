/*
 * Draws a two-point line from this object to an enemy every frame and turns itself off once the
 * enemy transform is gone; enabling and disabling restore or clear the line's points.
 */
using UnityEngine;

public class BulletLineRender : MonoBehaviour {

	public Vector3 m_vStartPos;
	public Vector3 m_vEndPos;
	public Transform m_tranEnemy;

	LineRenderer m_lineRenderer;

	// Use this for initialization
	void Start () {
		m_lineRenderer = GetComponentInChildren<LineRenderer> ();
		m_lineRenderer.sortingOrder = 2;
		m_lineRenderer.numPositions = 2;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_tranEnemy)
		{
			
			m_vEndPos = m_tranEnemy.position;
			m_lineRenderer.SetPosition(0, transform.position);
			m_lineRenderer.SetPosition(1, m_vEndPos);
		}
		else
		{
			gameObject.SetActive(false);
		}

	}
	void OnDisable()
	{
		if(m_lineRenderer)
		{
			m_lineRenderer.numPositions = 0;
		}
	}
	/// <summary>
	/// Guarded because OnEnable runs before Start, when m_lineRenderer is not yet cached.
	/// </summary>
	void OnEnable()
	{
		if (m_lineRenderer)
		{
			m_lineRenderer.numPositions = 2;
		}
	}
}
