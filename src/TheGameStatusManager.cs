using UnityEngine;

/// <summary>
/// State of a battle: waiting for the first wave, playing, paused, under a popup, or ended. It
/// holds the pause, victory and game-over screens of the gameplay scene and moves the battle on
/// each time an enemy leaves play.
/// </summary>
public class TheGameStatusManager : MonoBehaviour 
{
	public static TheGameStatusManager Instance;

	public enum GAME_STATUS
	{
		Waitting,
		Playing,
		Pausing,
		ShowPopUp,
		Victory,
		GameOver
	}

	public GAME_STATUS m_eGameStatus = GAME_STATUS.Waitting;

	public GameObject m_objScreenPause;
	public GameObject m_objScreenVictory;
	public GameObject m_objScreenGameOver;

	// Popups can open on top of each other; the state from before the first one comes back when
	// the last one closes.
	private int m_iCountPopUp;
	private GAME_STATUS m_ePreGameStatus;

	void Awake()
	{
		Instance = this;
	}

	public bool isPlaying()
	{
		return m_eGameStatus == GAME_STATUS.Playing;
	}

	public void SetPlaying()
	{
		m_eGameStatus = GAME_STATUS.Playing;
	}

	/// <summary>
	/// Opens the pause screen; the screen itself stops time when it is enabled.
	/// </summary>
	public void SetPausing()
	{
		m_eGameStatus = GAME_STATUS.Pausing;
		m_objScreenPause.SetActive(true);
	}

	public void ShowPopUpState()
	{
		if (m_iCountPopUp == 0)
		{
			m_ePreGameStatus = m_eGameStatus;
		}
		m_iCountPopUp++;
		if (!isEnded())
		{
			m_eGameStatus = GAME_STATUS.ShowPopUp;
		}
	}

	public void HidePopUpState()
	{
		if (m_iCountPopUp == 0)
		{
			return;
		}
		m_iCountPopUp--;
		if (m_iCountPopUp == 0 && !isEnded())
		{
			m_eGameStatus = m_ePreGameStatus;
		}
	}

	/// <summary>
	/// Called each time an enemy leaves play. No hearts left ends the battle; once every enemy of
	/// the wave is gone the next wave starts, or after the last wave the battle is won.
	/// </summary>
	public void SetLoaddingNewWave()
	{
		if (isEnded() || !TheLevel.Instance)
		{
			return;
		}

		if (ThePlayerManager.Instance.iHeart <= 0)
		{
			m_eGameStatus = GAME_STATUS.GameOver;
			m_objScreenGameOver.SetActive(true);
			return;
		}

		if (TheLevel.Instance.iTotalEvil > 0)
		{
			return;
		}

		ThePlayerManager.Instance.iMyCurrentWave++;
		if (ThePlayerManager.Instance.iMyCurrentWave < TheLevel.Instance.iTotalWave)
		{
			Main_GamePlay.Instance.ShowTextWave();
			TheLevel.Instance.LoadWave(ThePlayerManager.Instance.iMyCurrentWave);
		}
		else
		{
			m_eGameStatus = GAME_STATUS.Victory;
			m_objScreenVictory.SetActive(true);
		}
	}

	private bool isEnded()
	{
		return m_eGameStatus == GAME_STATUS.Victory || m_eGameStatus == GAME_STATUS.GameOver;
	}
}
