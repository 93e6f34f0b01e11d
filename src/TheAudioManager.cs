/*
 * Plays the game's sounds and its looping soundtrack through the AudioSource on the same object.
 * Awake puts the component in one of two static slots, chosen by m_eAudio, and keeps its object
 * across scene loads. Every other method works through m_auSource, so Awake must have run and the
 * object must carry an AudioSource. Each Sound_ method plays its clip once at full or half volume
 * over whatever is playing, and muting touches only this source.
 */
using UnityEngine;

/// <summary>
/// Persistent audio player. There are two: the sound one (So_Instance) plays the game's sounds and
/// the music one (Mu_Instance) plays the soundtrack; m_eAudio tells them apart. Each mutes on its
/// own.
/// </summary>
public class TheAudioManager : MonoBehaviour 
{
	/// <summary>
	/// A later Awake of the same kind replaces the slot.
	/// </summary>
	public static TheAudioManager So_Instance;
	public static TheAudioManager Mu_Instance;

	public enum AUDIO
	{
		Sound,
		Music
	}

	/// <summary>
	/// Defaults to Sound, the first value, so an object left unset fills So_Instance.
	/// </summary>
	public AUDIO m_eAudio;

	private AudioSource m_auSource;

	public AudioClip m_auSoundtrack;
	public AudioClip m_auButtonClick, m_auButtonBack, m_auButtonFight;
	public AudioClip m_auAddCoinTower, m_auCoin, m_auSell, m_auUpgrade, m_auShowPoint;
	public AudioClip m_auBattleSword, m_auSoldierDie, m_auSoldierReady;
	public AudioClip m_auBossComming, m_auBossExploision, m_auDrumSign;
	public AudioClip m_auBuildingTower, m_auBuildingTowerComplete;
	public AudioClip m_auBulletBow, m_auBulletMagic, m_auStore, m_auExploision;
	public AudioClip m_auFreezeSkill, m_auUpLevelSkill;
	public AudioClip m_auGetHeroIAP, m_auHeroLevelUp;
	public AudioClip m_auStartBattle, m_auWinner, m_auLose;
	public AudioClip[] m_arrAuStar;

	void Awake()
	{
		if (m_eAudio == AUDIO.Music)
			Mu_Instance = this;
		else
			So_Instance = this;
		// Stays null if the object has no AudioSource, and then every later call throws.
		m_auSource = GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Play restarts the soundtrack from its start if it is already playing.
	/// </summary>
	public void PlaySountrack()
	{
		m_auSource.clip = m_auSoundtrack;
		m_auSource.loop = true;
		m_auSource.Play();
	}

	/// <summary>
	/// PlayOneShot layers the clip without changing m_auSource.clip, so a looping soundtrack on the
	/// same source keeps going. pVolume scales the source's volume.
	/// </summary>
	public void _PlayOneShot(AudioClip pClip, float pVolume)
	{
		m_auSource.PlayOneShot(pClip, pVolume);
	}

	public void TurnOn()
	{
		// Mute keeps playback running silently, so unmuting resumes at the current position.
		m_auSource.mute = false;
	}

	public void TurnOff()
	{
		m_auSource.mute = true;
	}

	public bool isMute()
	{
		return m_auSource.mute;
	}

	public void Sound_Button_Click()			{ _PlayOneShot(m_auButtonClick, 1.0f); }
	public void Sound_Button_Back()				{ _PlayOneShot(m_auButtonBack, 1.0f); }
	public void Sound_ButtonFight()				{ _PlayOneShot(m_auButtonFight, 1.0f); }
	public void Sound_AddCoinTower()			{ _PlayOneShot(m_auAddCoinTower, 1.0f); }
	public void Sound_Coin()					{ _PlayOneShot(m_auCoin, 1.0f); }
	public void Sound_Sell()					{ _PlayOneShot(m_auSell, 1.0f); }
	public void Sound_Upgrade()					{ _PlayOneShot(m_auUpgrade, 1.0f); }
	public void Sound_ShowPoint()				{ _PlayOneShot(m_auShowPoint, 1.0f); }
	/// <summary>
	/// These play at half scale; all the others play at 1.0.
	/// </summary>
	public void Sound_BattleSword()				{ _PlayOneShot(m_auBattleSword, 0.5f); }
	public void Sound_SoldierDie()				{ _PlayOneShot(m_auSoldierDie, 1.0f); }
	public void Sound_SoldierReady()			{ _PlayOneShot(m_auSoldierReady, 1.0f); }
	public void Sound_BossComming()				{ _PlayOneShot(m_auBossComming, 1.0f); }
	public void Sound_BossExploision()			{ _PlayOneShot(m_auBossExploision, 1.0f); }
	public void Sound_DrumSign()				{ _PlayOneShot(m_auDrumSign, 1.0f); }
	public void Sound_BuildingTower()			{ _PlayOneShot(m_auBuildingTower, 1.0f); }
	public void Sound_BuildingTowerComplete()	{ _PlayOneShot(m_auBuildingTowerComplete, 1.0f); }
	public void Sound_Bullet_Bow()				{ _PlayOneShot(m_auBulletBow, 0.5f); }
	public void Sound_Bullet_Magic()			{ _PlayOneShot(m_auBulletMagic, 0.5f); }
	public void Sound_Store()					{ _PlayOneShot(m_auStore, 0.5f); }
	public void Sound_Exploision()				{ _PlayOneShot(m_auExploision, 0.5f); }
	public void Sound_FreezeSkill()				{ _PlayOneShot(m_auFreezeSkill, 1.0f); }
	public void Sound_UpLevelSkill()			{ _PlayOneShot(m_auUpLevelSkill, 1.0f); }
	public void Sound_GetHeroIAP()				{ _PlayOneShot(m_auGetHeroIAP, 1.0f); }
	public void Sound_HeroLevelUp()				{ _PlayOneShot(m_auHeroLevelUp, 1.0f); }
	public void Sound_StartBattle()				{ _PlayOneShot(m_auStartBattle, 1.0f); }
	public void Sound_Winner()					{ _PlayOneShot(m_auWinner, 1.0f); }
	public void Sound_Lose()					{ _PlayOneShot(m_auLose, 1.0f); }

	/// <summary>
	/// The sound of the pIndex-th star of a victory.
	/// </summary>
	public void Sound_Star(int pIndex)
	{
		// An index outside m_arrAuStar throws IndexOutOfRangeException.
		_PlayOneShot(m_arrAuStar[pIndex], 1.0f);
	}
}
