using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Persistent cross promotion: picks one of the promoted apps, shows its icon and opens its link.
/// </summary>
public class ThePromotionCross : MonoBehaviour 
{
	public static ThePromotionCross Instance;

	[System.Serializable]
	public struct APP_PROMOTION
	{
		public Sprite m_sprIcon;
		public string m_strLink;
	}

	public List<APP_PROMOTION> LIST_APP_PROMOTION;

	// -1 while there is no app to promote.
	public int m_iIndexToPromotion = -1;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void RandowIndexAppToPromotion()
	{
		m_iIndexToPromotion = LIST_APP_PROMOTION.Count > 0 ? Random.Range(0, LIST_APP_PROMOTION.Count) : -1;
	}

	/// <summary>
	/// An image showing an app is tinted white; without an app it is made fully transparent.
	/// </summary>
	public void LoadSpriteToImage(Image pImage, int pIndex)
	{
		if (pIndex < 0 || pIndex >= LIST_APP_PROMOTION.Count)
		{
			pImage.color = Color.white * 0;
			return;
		}
		pImage.sprite = LIST_APP_PROMOTION[pIndex].m_sprIcon;
		pImage.color = Color.white;
		Debug.Log("PROMOTION: " + LIST_APP_PROMOTION[pIndex].m_strLink);
	}

	public void OpenLinkPromotion()
	{
		TheStringDefine.OpenLink(LIST_APP_PROMOTION[m_iIndexToPromotion].m_strLink);
	}
}
