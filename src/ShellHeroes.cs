/*
 * Shows a panel of four hero-summon buttons, opened and closed by one toggle button. Each press on
 * a hero button only arms a summon when the hero is unlocked and its cooldown overlay is empty.
 * CallHero then spawns the armed prefab at a chosen position and starts that slot's cooldown.
 * Update drains each cooldown while the game is playing and draws it as the overlay's fill.
 * ButtonCallHero must come before CallHero, because it stores the prefab and slot that CallHero
 * uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShellHeroes : MonoBehaviour
{

	public static ShellHeroes Instance;

	public GameObject GROUP_SHELL;
	public Button m_buCallShell;

	public Button[] arrButtonCallHero;

	public GameObject m_preHero;

	public Image[] m_arrBlackButton;
	/// <summary>
	/// Remaining cooldown in seconds for each hero slot. Start sizes it to the hero list count.
	/// </summary>
	private float[] m_arrSetTimeLifeOfHero;

	/// <summary>
	/// Slot that ButtonCallHero armed. CallHero reads it to start that slot's cooldown.
	/// </summary>
	private int m_preIndex;




	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		HideShell ();
		ListenButton ();

		// Replaces any array set in the inspector. Init fills it from each button's child 2, so
		// this allocation must run before Init.
		m_arrBlackButton = new Image[TheHeroManager.Instance.LIST_HERO_IN_GAME.Count];
		m_arrSetTimeLifeOfHero = new float[TheHeroManager.Instance.LIST_HERO_IN_GAME.Count];

		Init ();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (TheGameStatusManager.Instance.m_eGameStatus != TheGameStatusManager.GAME_STATUS.Playing)
						return;

		// Only slots 0 to 3 are drained, one block each. Example: with a lifetime of 10 s, 4 s
		// after a summon the overlay is 6/10 = 0.6. The last pass takes the counter to zero or
		// below, and Unity clamps fillAmount to 0, which lets ButtonCallHero accept the slot
		// again.
		if (m_arrSetTimeLifeOfHero [0] > 0) {
						m_arrSetTimeLifeOfHero [0] -= Time.deltaTime;
						m_arrBlackButton [0].fillAmount = m_arrSetTimeLifeOfHero [0] / (TheHeroManager.Instance.LIST_HERO_IN_GAME [0].eHero_TimeLife);
				}

		if (m_arrSetTimeLifeOfHero [1] > 0) {
						m_arrSetTimeLifeOfHero [1] -= Time.deltaTime;
						m_arrBlackButton [1].fillAmount = m_arrSetTimeLifeOfHero [1] / (TheHeroManager.Instance.LIST_HERO_IN_GAME [1].eHero_TimeLife);
				}

		if (m_arrSetTimeLifeOfHero [2] > 0) {
						m_arrSetTimeLifeOfHero [2] -= Time.deltaTime;
						m_arrBlackButton [2].fillAmount = m_arrSetTimeLifeOfHero [2] / (TheHeroManager.Instance.LIST_HERO_IN_GAME [2].eHero_TimeLife);
				}

		if (m_arrSetTimeLifeOfHero [3] > 0) {
						m_arrSetTimeLifeOfHero [3] -= Time.deltaTime;
						m_arrBlackButton [3].fillAmount = m_arrSetTimeLifeOfHero [3] / (TheHeroManager.Instance.LIST_HERO_IN_GAME [3].eHero_TimeLife);
				}
	}








	public void Init ()
	{
		// Button i shows hero i, so the hero list must be at least as long as the button array.
		// Child 1 holds the icon and child 2 the cooldown overlay.
		for (int i = 0; i < arrButtonCallHero.Length; i++) {
			arrButtonCallHero [i].transform.GetChild (1).GetComponent<Image> ().sprite = TheHeroManager.Instance.LIST_HERO_IN_GAME [i].SpriIcon;


			m_arrBlackButton [i] = arrButtonCallHero [i].transform.GetChild (2).GetComponent<Image> ();
			
			// A locked hero gets a black icon and a full overlay, and ButtonCallHero rejects a
			// full overlay.
			if (!TheHeroManager.Instance.LIST_HERO_IN_GAME [i].bUnlocked) {
				arrButtonCallHero [i].transform.GetChild (1).GetComponent<Image> ().color = Color.black;

				m_arrBlackButton[i].fillAmount = 1;
			} else {
				arrButtonCallHero [i].transform.GetChild (1).GetComponent<Image> ().color = Color.white;

				m_arrBlackButton[i].fillAmount = 0;
			}

		
		}
		
	}


	void ListenButton ()
	{
		m_buCallShell.onClick.AddListener (() => {
		
				SetButton(m_buCallShell);
		
		});
		
		arrButtonCallHero [0].onClick.AddListener (() => {
				
				ButtonCallHero (0);
				
		});
		
		arrButtonCallHero [1].onClick.AddListener (() => {
				
				ButtonCallHero (1);
				
		});
		
		arrButtonCallHero [2].onClick.AddListener (() => {
				
				ButtonCallHero (2);
				
		});
		
		arrButtonCallHero [3].onClick.AddListener (() => {
				
				ButtonCallHero (3);
				
		});
	}



	void SetButton (Button pButton)
	{
		if (pButton == m_buCallShell) {
						// The back sound plays on every press, and opening the panel adds the
						// click sound on top of it.
						TheAudioManager.So_Instance.Sound_Button_Back ();
						if (GROUP_SHELL.activeInHierarchy) {

								HideShell ();

						} else {
								TheAudioManager.So_Instance.Sound_Button_Click ();

								ShowShell ();
			
						}
				}
			

			
	}




	public void ShowShell ()
	{
		GROUP_SHELL.SetActive (true);
	}

	public void HideShell ()
	{
		GROUP_SHELL.SetActive (false);
	}




	void ButtonCallHero (int pIndex)
	{

		// An accepted press stores the prefab and slot, switches the support skill to CallHero and
		// shows the target prompt. Filling the overlay at once blocks a second press on the same
		// slot before the spawn happens.
		if (TheHeroManager.Instance.LIST_HERO_IN_GAME [pIndex].bUnlocked && m_arrBlackButton [pIndex].fillAmount == 0) {

						TheAudioManager.So_Instance.Sound_Button_Click ();

						m_preHero = TheHeroManager.Instance.LIST_HERO_IN_GAME [pIndex].HeroPrefab;
		
						TheSupportManager.Instance.m_eSkill = TheSupportManager.SKILL.CallHero;
		
						Main_GamePlay.Instance.m_txtSelectTarget.gameObject.SetActive (true);
		
						
		
						m_preIndex = pIndex;

						m_arrBlackButton [pIndex].fillAmount = 1;

				} else {

						TheAudioManager.So_Instance.Sound_Button_Back ();
				}

	}







	/// <summary>
	/// Spawns the prefab from the last accepted ButtonCallHero. Copying the full lifetime into the
	/// cooldown keeps the overlay at 1 until Update starts draining it.
	/// </summary>
	public void CallHero (Vector2 pPos)
	{
		GameObject pHero = Instantiate (m_preHero);
		pHero.transform.position = pPos;

		TheSupportManager.Instance.m_eSkill = TheSupportManager.SKILL.NoThing;

		Main_GamePlay.Instance.m_txtSelectTarget.gameObject.SetActive (false);



		m_arrSetTimeLifeOfHero [m_preIndex] = TheHeroManager.Instance.LIST_HERO_IN_GAME [m_preIndex].eHero_TimeLife;

	}
}
