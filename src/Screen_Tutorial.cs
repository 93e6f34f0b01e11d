/*
 * Step-through tutorial made of four buttons, where each click hides the current step and shows
 * the next one. Clicking the last step closes the panel. Enabling the panel resets it by hiding
 * every step and showing step 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Tutorial : MonoBehaviour 
{
    public Button[] arr_ButtonTutorialFirstLevel;

    void Start () 
    {
        for (int i = 0; i < arr_ButtonTutorialFirstLevel.Length; i++)
        {
        	// The lookup includes inactive children because the steps start hidden. On a
        	// 1080-pixel-wide screen the font size is 1080/40 = 27.
        	arr_ButtonTutorialFirstLevel[i].GetComponentInChildren<Text>(true).fontSize = Screen.width/40;
        }

        arr_ButtonTutorialFirstLevel[0].onClick.AddListener(()=>
        {
            ShowButtonTutorial(0, arr_ButtonTutorialFirstLevel);
        });

        arr_ButtonTutorialFirstLevel[1].onClick.AddListener(()=>
        {
            ShowButtonTutorial(1, arr_ButtonTutorialFirstLevel);
        });

        arr_ButtonTutorialFirstLevel[2].onClick.AddListener(()=>
        {
            ShowButtonTutorial(2, arr_ButtonTutorialFirstLevel);
        });

        arr_ButtonTutorialFirstLevel[3].onClick.AddListener(()=>
        {
            ShowButtonTutorial(3, arr_ButtonTutorialFirstLevel);
        });
	}

    void ShowButtonTutorial(int pIndex, Button[] pButton)
    {
        // With four buttons, clicking index 2 shows index 3. Clicking index 3 fails the test 4 < 4
        // and deactivates the panel, leaving step 3 active until OnEnable clears it.
        if(pIndex + 1 < pButton.Length)
        {
            pButton[pIndex + 1].gameObject.SetActive(true);
            pButton[pIndex].gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowTutorialFirstLevel()
    {
        arr_ButtonTutorialFirstLevel[0].gameObject.SetActive(true);
    }

    public void ClearTutorial()
    {
        for (int i = 0; i < arr_ButtonTutorialFirstLevel.Length; i++)
        {
            arr_ButtonTutorialFirstLevel[i].gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        ClearTutorial();
        ShowTutorialFirstLevel();
    }
}
