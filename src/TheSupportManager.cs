/*
 * Runs the four consumable skill buttons (freeze, boom, upgrade, thunder) during play. A click
 * spends one charge from ThePlayerManager, saves, refreshes the counter text and starts a
 * cooldown. Update advances each cooldown only while the game is playing and charges remain,
 * drawing the remaining time as the black overlay's fill, and re-allows the skill at zero. Freeze
 * acts at once through the static CO_FREEZE multiplier. Boom and thunder only arm m_eSkill and
 * show a target prompt; Skill_Boom or Skill_Thunder later places the effect at a chosen point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TheSupportManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start, so callers that run before Start see null.
	/// </summary>
	public static TheSupportManager Instance;

	public enum SKILL
	{
		NoThing,
		Freeze,
		Boom,
		Upgrade,
		Thunder,
		SoldierSupport,
		CallHero
	}

	/// <summary>
	/// Skill waiting for a target point; NoThing means none is armed.
	/// </summary>
	public SKILL m_eSkill;

	public Button m_buFreeze;
	public Button m_buBoom;
	public Button m_buUprade;
	public Button m_buThunder;

	public Button m_buSoldierSupport;

	/// <summary>
	/// Cooldown overlays: fillAmount 1 is fully dark and 0 is clear.
	/// </summary>
	private Image m_imaBlackFreeze;
	private Image m_imaBlackBoom;
	private Image m_imaBlackUpgrade;
	private Image m_imaThunder;

	private Text m_txtFreeze;
	private Text m_txtBoom;
	private Text m_txtUpgrade;
	private Text m_txtThunder;

	/// <summary>
	/// Remaining cooldown in seconds; each counts down from the matching GameConfig delay.
	/// </summary>
	private float m_fCountTimeDelayFreeze;
	private float m_fCountTimeDelayBoom;
	private float m_fCountTimeDelayUpgrade;
	private float m_fCountTimeDelayThunder;

	/// <summary>
	/// These start false and the counters start at the full delay, so every skill is locked until
	/// its first cooldown finishes.
	/// </summary>
	private bool	m_bAllowFreeze;
	private bool	m_bAllowBoom;
	private bool	m_bAllowUpgrade;
	private bool	m_bAllowThunder;

	public GameObject m_objEffBoom;
	public GameObject m_objEffUpGrade;
	public GameObject m_objEffThunder;

	public GameObject m_objEffSoldierSupport;

	/// <summary>
	/// Speed multiplier: 1 is normal and 0.3 is used while freeze is active. It is static, so it
	/// can be read without a reference to this component.
	/// </summary>
	public static float CO_FREEZE = 1;

	// Use this for initialization
	void Start () 
	{
		Instance = this;

		ListenButton ();

		// Child index 2 of each button must hold the overlay Image and index 4 the counter Text;
		// GetChild throws if a button has fewer children.
		m_imaBlackFreeze       = m_buFreeze.transform.GetChild  (2).GetComponent<Image>();
		m_imaBlackBoom         = m_buBoom.transform.GetChild    (2).GetComponent<Image>();
		m_imaBlackUpgrade      = m_buUprade.transform.GetChild  (2).GetComponent<Image>();
		m_imaThunder           = m_buThunder.transform.GetChild (2).GetComponent<Image>();

		m_txtFreeze            = m_buFreeze.transform.GetChild  (4).GetComponent<Text>();
		m_txtBoom              = m_buBoom.transform.GetChild    (4).GetComponent<Text>();
		m_txtUpgrade           = m_buUprade.transform.GetChild  (4).GetComponent<Text>();
		m_txtThunder           = m_buThunder.transform.GetChild (4).GetComponent<Text>();

		// Integer division scales text to the screen; for example, 1080 / 45 = 24.
		m_txtFreeze.fontSize   = Screen.width / 45;
		m_txtBoom.fontSize     = Screen.width / 45;
		m_txtUpgrade.fontSize  = Screen.width / 45;
		m_txtThunder.fontSize  = Screen.width / 45;

		m_fCountTimeDelayFreeze  = GameConfig.TIME_DELAY_SKILL_FREEZE;
		m_fCountTimeDelayBoom    = GameConfig.TIME_DELAY_SKILL_EXPLOISION;
		m_fCountTimeDelayUpgrade = GameConfig.TIME_DELAY_SKILL_UPGRADE;
		m_fCountTimeDelayThunder = GameConfig.TIME_DELAY_SKILL_THUNDER;

		// A freeze cut short by leaving the battle must not slow the next one.
		CO_FREEZE = 1;

		ShowTextNumSkillAll ();
	}

	void ListenButton()
	{
		// Each listener passes its own button, so SetButtonFunction can branch by reference.
		m_buFreeze.onClick.AddListener 	(delegate() {SetButtonFunction (m_buFreeze);});
		m_buBoom.onClick.AddListener 	(delegate() {SetButtonFunction (m_buBoom);	});
		m_buUprade.onClick.AddListener 	(delegate() {SetButtonFunction (m_buUprade);});
		m_buThunder.onClick.AddListener (delegate() {SetButtonFunction (m_buThunder);});
	}

	void SetButtonFunction(Button pButton)
	{
		TheAudioManager.So_Instance.Sound_Button_Click ();

		// FREEZE //
		if (pButton == m_buFreeze) {
			// A charge is spent only when one is available and the cooldown has ended. A click
			// during cooldown with charges left does nothing; the shop popup opens only when no
			// charges remain.
			if (ThePlayerManager.Instance.iNumSkillFreeze > 0 && m_bAllowFreeze) {
				ThePlayerManager.Instance.iNumSkillFreeze--;

				// At zero charges the overlay is filled completely, and Update stops the cooldown
				// until charges are added.
				if (ThePlayerManager.Instance.iNumSkillFreeze == 0) {
					m_imaBlackFreeze.fillAmount = 1;
				}

				// Saving is skipped when no saving instance exists; the charge is still spent.
				if (ThePlayerSavingData.Instance) {
					ThePlayerSavingData.Instance.SAVE_DATA ();
				}

				ShowTextNumSkill (m_txtFreeze, ThePlayerManager.Instance.iNumSkillFreeze);

				m_bAllowFreeze = false;

				m_eSkill = SKILL.Freeze;

				TheAudioManager.So_Instance.Sound_FreezeSkill ();
				
				Debug.Log ("SKILL: FREEZE");
				CO_FREEZE = 0.3f;
				Main_GamePlay.Instance.m_imaFreezeSkill.SetActive (true);
				// The coroutine runs on this component. If it is stopped before ten seconds pass,
				// for example by deactivating the object, CO_FREEZE stays at 0.3.
				StartCoroutine(IE_ReturnCoFreeze (10));

				GoogleAnalyticsV4.instance._SentEvent (
					GoogleAnalyticsV4.EVENT.SKILL, "SP__FREEZE", string.Empty, 0L
				);

			} else {
				if (ThePlayerManager.Instance.iNumSkillFreeze <= 0) {
					ThePopUpManager.Instance.Show_PopUp_ShopSkill ();
				}
			}
		}
		// ==== //

		// BOOM  //
		else if (pButton == m_buBoom) {

			if (ThePlayerManager.Instance.iNumSkillBoom > 0 && m_bAllowBoom) {
				ThePlayerManager.Instance.iNumSkillBoom--;

				if (ThePlayerManager.Instance.iNumSkillBoom == 0) {
					m_imaBlackBoom.fillAmount = 1;
				}

				if (ThePlayerSavingData.Instance) {

					ThePlayerSavingData.Instance.SAVE_DATA ();
				}

				ShowTextNumSkill (m_txtBoom, ThePlayerManager.Instance.iNumSkillBoom);

				m_bAllowBoom = false;
				m_eSkill = SKILL.Boom;

				// The prompt stays visible until Skill_Boom, Skill_Thunder or Skill_SoldierSupport
				// hides it.
				Main_GamePlay.Instance. m_txtSelectTarget.gameObject.SetActive (true);

				GoogleAnalyticsV4.instance._SentEvent (
					GoogleAnalyticsV4.EVENT.SKILL, "SP__BOOM", string.Empty, 0L
				);

			} else {
				if (ThePlayerManager.Instance.iNumSkillBoom <= 0) {
					ThePopUpManager.Instance.Show_PopUp_ShopSkill ();
				}
			}
		} 
		// ==== //

		// THIS SKILL ONLY USED FOR HELP UPDATE TOWER BECOME STRONGER //
		else if (pButton == m_buUprade) {

			if (ThePlayerManager.Instance.iNumSkillUpgrade > 0 && m_bAllowUpgrade) {
				ThePlayerManager.Instance.iNumSkillUpgrade--;

				if (ThePlayerManager.Instance.iNumSkillUpgrade == 0) {
					m_imaBlackUpgrade.fillAmount = 1;
				}

				if (ThePlayerSavingData.Instance) {
					ThePlayerSavingData.Instance.SAVE_DATA ();
				}

				ShowTextNumSkill (m_txtUpgrade, ThePlayerManager.Instance.iNumSkillUpgrade);

				// Upgrade never sets m_eSkill; it only enables its effect object and starts the
				// cooldown.
				m_bAllowUpgrade = false;

				TheAudioManager.So_Instance.Sound_UpLevelSkill ();
				m_objEffUpGrade.SetActive (true);

				GoogleAnalyticsV4.instance._SentEvent (
					GoogleAnalyticsV4.EVENT.SKILL, "SP__UPGRADE", string.Empty, 0L
				);

			} else {
				if (ThePlayerManager.Instance.iNumSkillUpgrade <= 0) {
					ThePopUpManager.Instance.Show_PopUp_ShopSkill ();
				}
			}

		} 
		// ==== //

		// THUNDER //
		else if (pButton == m_buThunder) {

			if (ThePlayerManager.Instance.iNumSkillThunder > 0 && m_bAllowThunder) {

				ThePlayerManager.Instance.iNumSkillThunder--;

				if (ThePlayerManager.Instance.iNumSkillThunder == 0) {
					m_imaThunder.fillAmount = 1;
				}

				if (ThePlayerSavingData.Instance) {
					ThePlayerSavingData.Instance.SAVE_DATA ();
				}

				ShowTextNumSkill (m_txtThunder, ThePlayerManager.Instance.iNumSkillThunder);

				m_bAllowThunder = false;

				m_eSkill = SKILL.Thunder;

				Main_GamePlay.Instance. m_txtSelectTarget.gameObject.SetActive (true);

				GoogleAnalyticsV4.instance._SentEvent (
					GoogleAnalyticsV4.EVENT.SKILL, "SP__THUNDER", string.Empty, 0L
				);

			} else {
				if (ThePlayerManager.Instance.iNumSkillThunder <= 0) {
					ThePopUpManager.Instance.Show_PopUp_ShopSkill ();
				}
			}
		}
		// ==== //
	}

	IEnumerator IE_ReturnCoFreeze (float pTime)
	{
		// Clears the armed skill first, so freeze never waits for a target; the restore happens
		// after pTime seconds.
		m_eSkill = SKILL.NoThing;
		yield return new WaitForSeconds (pTime);

		CO_FREEZE = 1f;
		Main_GamePlay.Instance.m_imaFreezeSkill.SetActive (false);
	}

	// Update is called once per frame
	void Update () 
	{
		if (!TheGameStatusManager.Instance.isPlaying ())
			return;

		//////////////// -  FREEZE - ////////////////
		if (!m_bAllowFreeze && ThePlayerManager.Instance.iNumSkillFreeze > 0) {
			if (m_fCountTimeDelayFreeze > 0) {
				m_fCountTimeDelayFreeze -= Time.deltaTime;
				// Remaining time as a fraction of the full delay; for example, 2.5 left of 10
				// gives a fill of 0.25.
				m_imaBlackFreeze.fillAmount = m_fCountTimeDelayFreeze / GameConfig.TIME_DELAY_SKILL_FREEZE;
			} else {
				// The counter resets to the full delay now, so the next use starts a complete
				// cooldown.
				m_fCountTimeDelayFreeze = GameConfig.TIME_DELAY_SKILL_FREEZE;
				m_bAllowFreeze = true;
			}
		}

		//////////////// -  BOOM - //////////////////
		if (!m_bAllowBoom && ThePlayerManager.Instance.iNumSkillBoom > 0) {
			if (m_fCountTimeDelayBoom > 0) {
				m_fCountTimeDelayBoom -= Time.deltaTime;
				m_imaBlackBoom.fillAmount = m_fCountTimeDelayBoom / GameConfig.TIME_DELAY_SKILL_EXPLOISION;
			} else {
				m_fCountTimeDelayBoom = GameConfig.TIME_DELAY_SKILL_EXPLOISION;
				m_bAllowBoom = true;
			}
		}

		//////////////// -  UPGRADE - ////////////////
		if (!m_bAllowUpgrade && ThePlayerManager.Instance.iNumSkillUpgrade > 0) {

			if (m_fCountTimeDelayUpgrade > 0 && ThePlayerManager.Instance.iNumSkillUpgrade > 0) {
				m_fCountTimeDelayUpgrade -= Time.deltaTime;
				m_imaBlackUpgrade.fillAmount = m_fCountTimeDelayUpgrade / GameConfig.TIME_DELAY_SKILL_UPGRADE;
			} else {
				m_fCountTimeDelayUpgrade = GameConfig.TIME_DELAY_SKILL_UPGRADE;
				m_bAllowUpgrade = true;
			}
		}

		//////////////// -   THUNDER - ////////////////
		if (!m_bAllowThunder && ThePlayerManager.Instance.iNumSkillThunder > 0) {
			if (m_fCountTimeDelayThunder > 0 && ThePlayerManager.Instance.iNumSkillThunder > 0) {
				m_fCountTimeDelayThunder -= Time.deltaTime;
				m_imaThunder.fillAmount = m_fCountTimeDelayThunder / GameConfig.TIME_DELAY_SKILL_THUNDER;
			} else {
				m_fCountTimeDelayThunder = GameConfig.TIME_DELAY_SKILL_THUNDER;
				m_bAllowThunder = true;
			}
		}
	}

	// BOOM //
	public void Skill_Boom (Vector2 pPos)
	{
		// Reuses the single preassigned effect object: it is moved to pPos and enabled. If it is
		// already active, it is only moved.
		GameObject go = Instance.m_objEffBoom;
		go.transform.position = pPos;
		go.SetActive (true);
		Instance.m_eSkill = SKILL.NoThing;
		Main_GamePlay.Instance.m_txtSelectTarget.gameObject.SetActive (false);
	}

	// THUNDER //
	public void Skill_Thunder (Vector2 pPos)
	{
		GameObject go = Instance.m_objEffThunder;
		go.transform.position = pPos;
		go.SetActive (true);
		Instance.m_eSkill = SKILL.NoThing;
		Main_GamePlay.Instance.m_txtSelectTarget.gameObject.SetActive (false);
	}

	// FOR SOLDIER //
	public void Skill_SoldierSupport (Vector2 pPos)
	{
		// Unlike boom and thunder, this creates a new copy of the prefab on each call.
		GameObject go = Instantiate (m_objEffSoldierSupport);
		go.transform.position = pPos;
		Instance.m_eSkill = SKILL.NoThing;
		Main_GamePlay.Instance.m_txtSelectTarget.gameObject.SetActive (false);
	}

	private void ShowTextNumSkill(Text pTextShow, int iNum)
	{
		// Zero or a negative count shows "+" instead of a number.
		if (iNum > 0)
			pTextShow.text = iNum.ToString ();
		else
			pTextShow.text = "+";
	}

	/// <summary>
	/// Public so callers can refresh all four counters after charges change elsewhere.
	/// </summary>
	public void ShowTextNumSkillAll()
	{
		ShowTextNumSkill (m_txtBoom, ThePlayerManager.Instance.iNumSkillBoom);
		ShowTextNumSkill (m_txtFreeze, ThePlayerManager.Instance.iNumSkillFreeze);
		ShowTextNumSkill (m_txtUpgrade, ThePlayerManager.Instance.iNumSkillUpgrade);
		ShowTextNumSkill (m_txtThunder, ThePlayerManager.Instance.iNumSkillThunder);
	}
}
