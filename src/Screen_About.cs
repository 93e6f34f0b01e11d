/*
 * Fills the about screen's text from TheStringDefine and sends both buttons to one handler. The
 * handler tells them apart by reference: close hides the screen, and reset opens the note popup
 * with a ResetGame note and a warning text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_About : MonoBehaviour {
	public Text m_txtEmail;
	public Text m_txtGameBy;
	public Button m_buClose;
	public Button m_buResetGame;

	void Start()
	{
		ListenButton();
		m_txtEmail.text = TheStringDefine.PUBLISH_EMAIL;
		m_txtGameBy.text = TheStringDefine.GAME_BY;
	}
	private void ListenButton()
	{
		m_buClose.onClick.AddListener(()=>{
			SetFunctionButton(m_buClose);
		});

		m_buResetGame.onClick.AddListener(()=>{
			SetFunctionButton(m_buResetGame);
		});
	}
	private void SetFunctionButton(Button pButton)
	{
		if(pButton == m_buClose)
		{
			TheAudioManager.So_Instance.Sound_Button_Back();
			gameObject.SetActive(false);
		}else if(pButton == m_buResetGame)
		{
			TheAudioManager.So_Instance.Sound_Button_Click();
			ThePopUpManager.Instance.Show_PopUp_Note();
			ThePopUpManager.Instance.POPUP_NOTE.GetComponent<Screen_Note>().SetNote(Screen_Note.NOTE.ResetGame,
			                                                                       "You will lost all data! Are you sure?");

		}
	}
}
