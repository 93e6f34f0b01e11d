/*
 * Once at Start, scales each listed Text's font to the screen: size = Screen.width / fFontSize,
 * truncated; for example, 1080 / 40 = 27. Entries without a Text are skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TheTextManager : MonoBehaviour 
{
	[System.Serializable]
	public struct TEXT_MANGER
	{
		public Text m_Text;
		public float fFontSize;
	}

	public List<TEXT_MANGER> LIST_TEXT;

	void Start () 
	{
		TextResizeFont ();
	}

	private void TextResizeFont()
	{
		for (int i = 0; i < LIST_TEXT.Count; i++) {
			if (LIST_TEXT[i].m_Text) {
				LIST_TEXT [i].m_Text.fontSize = (int)(Screen.width / LIST_TEXT[i].fFontSize);
			}
		}
	}
}
