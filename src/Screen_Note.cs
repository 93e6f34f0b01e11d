/*
 * Shows a message popup whose OK action depends on the NOTE value set by SetNote: open the coin
 * shop, open the gem purchase popup, or reset the game. Close just hides it. While the popup is
 * visible, the in-game popup is turned off and the game status shows a popup state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Note : MonoBehaviour {

    public enum NOTE
    {
        NotEnoughtCoin,
        NoteEnoughtGem,
        ResetGame,
    }

    public Text m_txtContent;

    public Button m_buClose;
    public Button m_buOk;

    /// <summary>
    /// Static, so the value is shared by every instance and kept from the last SetNote call;
    /// SetNote must run before OK is pressed.
    /// </summary>
    public static Screen_Note.NOTE m_eNote;

    void Start()
    {
        ListenButton();
    }

    #region private func

    void ListenButton()
    {
        m_buClose.onClick.AddListener(() => { SetButton(m_buClose); });
        m_buOk.onClick.AddListener(() => { SetButton(m_buOk); });
    }

    void SetButton(Button pButton)
    {
        if (pButton == m_buClose)
        {
            TheAudioManager.So_Instance.Sound_Button_Back();
            gameObject.SetActive(false);
        }
        else if (pButton == m_buOk)
        {
            // OK does not hide this popup; only Close does.
            TheAudioManager.So_Instance.Sound_Button_Click();
            switch (m_eNote)
            {
                case NOTE.NotEnoughtCoin:
                    ThePopUpManager.Instance.Show_PopUp_ShopCoin();
                    break;
                case NOTE.NoteEnoughtGem:
                    ThePopUpManager.Instance.Show_PopUp_IAP_Gem();
                    break;
                case NOTE.ResetGame:
                    ThePlayerSavingData.Instance.ResetGame();
                    break;
            }
        }
    }
    #endregion

    /// <param name="pNote">enum of note</param>
    /// <param name="pContent">content text</param>
    public void SetNote(NOTE pNote, string pContent)
    {

        m_eNote = pNote;
        m_txtContent.text = pContent;
    }

    void OnEnable()
    {

        if (ThePopUpInGameplayManager.Instance)
        {
            ThePopUpInGameplayManager.Instance.TurnOffPopUp();
        }

        if (TheGameStatusManager.Instance)
        {
            TheGameStatusManager.Instance.ShowPopUpState();
        }


    }

    void OnDisable()
    {
        if (TheGameStatusManager.Instance)
        {
            // Pairs with ShowPopUpState in OnEnable.
            TheGameStatusManager.Instance.HidePopUpState();
        }
    }
}
