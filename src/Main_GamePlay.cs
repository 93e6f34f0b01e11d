/*
 * Runs the gameplay scene's HUD and tap input. Awake publishes the static Instance and
 * instantiates the level prefab from Resources; Start then fills the coin, heart, wave and level
 * texts and wires the buttons. Each frame, taps are routed by collider tag to skills, hero
 * placement, tower popups or building-spot popups, and Space acts like the play button. The play
 * button starts wave 0 once and then toggles pause, and pause and the faster button share
 * m_fPreTimeScale so that resuming restores 1x or 2x. OnDisable clears the TheLevel and
 * TheGameStatusManager statics.
 */
using UnityEngine;
using UnityEngine.UI;



public class Main_GamePlay:MonoBehaviour
{
		
		/// <summary>
		/// Set to this component in Awake; if several exist, the last one to wake wins.
		/// </summary>
		public static Main_GamePlay Instance;
		public Transform SPACE_CONTAINER;
		public Button m_buPause,m_buFaster,m_buPlaying,m_buBuyCoin;
		public Text m_txtHeart,m_txtWave,m_txtCoin;
		public GameObject m_iWaveBoard;
		/// <summary>
		/// m_objPosWasChooseToBildTower holds the building spot last tapped; its sprite was
		/// switched to m_sprBuildindPosOn when it was chosen.
		/// </summary>
		public GameObject m_objPreBuildingTower,m_objPosWasChooseToBildTower,m_objPrefabPosToBildTower;
		/// <summary>
		/// Set true only by the first play press, which loads wave 0; later presses pause or resume
		/// instead.
		/// </summary>
		public bool m_bStartedGame;
		public Sprite m_sprBuildindPosOn,m_sprBuildindPosOff;
		public GameObject m_objArrowPoint,m_objAlarmWrongPosForHero;
		public Text m_txtSelectTarget;
		public Text m_txtLevel;
		public Sprite m_buFast1x,m_buFast2x,m_sprPlay,m_sprPause;
		public GameObject m_objTextPause;
		public GameObject m_imaFreezeSkill;
		public bool m_bIsShuttingDown;
		public GameObject m_objTowerInfo;
		public Sprite m_sprIconDamage,m_sprIconGold; 
		string _path;
		/// <summary>
		/// Speed to restore on resume: 1 by default and 2 after the faster button turns 2x on.
		/// Pausing sets timeScale to 0 without changing this value.
		/// </summary>
		float m_fPreTimeScale=1;
		

		void  Awake ()
		{
				TheStringDefine.ScreenNerverSleep();
				Instance=this;	
				// Runs in Awake, before Start, which reads TheLevel.Instance.iTotalWave.
				LoadLevel();


		}
		void  Start ()
		{
				ShowTextCoin();
				ShowTextHeart();
				ListenButton();
				//auto star game time
				Time.timeScale=1;
				m_txtWave.text="1/"+TheLevel.Instance.iTotalWave;
				//hide arrow point
				m_objArrowPoint.SetActive(false);
				//sound
				TheAudioManager.Mu_Instance.PlaySountrack();
				//text level
				m_txtLevel.text="LEVEL: "+(ThePlayerManager.Instance.iLevelCurrent+1)+" - "+ThePlayerManager.Instance.iMiniLevel;
				//send google analyst
				GoogleAnalyticsV4.instance._SentScreen("Gameplay|"+ThePlayerManager.Instance.iLevelCurrent+"-"+ThePlayerManager.Instance.iMiniLevel+" | Gems: "+ThePlayerManager.Instance.iMyGem);

				
		}
		void Update()
		{
				// Space goes through the same path as the play button, so it starts the first wave
				// or toggles pause.
				if(Input.GetKeyDown(KeyCode.Space))
						SetButtonFunction(m_buPlaying);
				InputOfGameplay();
						
		}

		/// <summary>
		/// An active Boom or Thunder skill takes the tap wherever it lands and nothing else is
		/// handled for it. Other taps raycast at the touch point and branch on the collider tag. A
		/// tap that hits no collider is ignored.
		/// </summary>
		void InputOfGameplay()
		{
				if(Input.GetMouseButtonDown(0))
				{
						if(TheSupportManager.Instance.m_eSkill==TheSupportManager.SKILL.Boom)
						{
								TheSupportManager.Instance.Skill_Boom(Camera.main.ScreenToWorldPoint(Input.mousePosition));
								return;
						}
						else if(TheSupportManager.Instance.m_eSkill==TheSupportManager.SKILL.Thunder)
						{
								TheSupportManager.Instance.Skill_Thunder(Camera.main.ScreenToWorldPoint(Input.mousePosition));
								return;
						}
					
						RaycastHit2D hit=Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
						if(!hit)
								return;
						switch(hit.collider.tag)
						{
						case "isBackground":
							// While a ThePopUpManager popup is up, taps on the board are ignored
							// entirely.
							if(ThePopUpManager.Instance.ShowingPopup())
							{
									return;
							}
							// With CallHero active, a background tap shows the wrong-position
							// alarm at the tap, and the gameplay popup is closed either way.
							if(TheSupportManager.Instance.m_eSkill==TheSupportManager.SKILL.CallHero)
							{
								Instance.AlarmWrongPosForHero(Camera.main.ScreenToWorldPoint(Input.mousePosition));
							}
							ThePopUpInGameplayManager.Instance.TurnOffPopUp();
							break;
						case "isPath":
							if(ThePopUpManager.Instance.ShowingPopup())
							{
									return;
							}
							// A path tap is where CallHero places the hero; the break leaves any
							// gameplay popup open.
							if(TheSupportManager.Instance.m_eSkill==TheSupportManager.SKILL.CallHero)
							{
								ShellHeroes.Instance.CallHero(Camera.main.ScreenToWorldPoint(Input.mousePosition));
								break;
							}
							ThePopUpInGameplayManager.Instance.TurnOffPopUp();
							break;
						case "isPlayer":
							if(ThePopUpManager.Instance.ShowingPopup())
							{
									return;
							}
							// Any active skill makes a tower tap show the alarm instead of opening
							// the tower popup.
							if(TheSupportManager.Instance.m_eSkill!=TheSupportManager.SKILL.NoThing)
							{
								Instance.AlarmWrongPosForHero(Camera.main.ScreenToWorldPoint(Input.mousePosition));
							}
							else if(ThePopUpInGameplayManager.Instance.PopUpisShowing())
							{
									Vector2 _PosOld=Camera.main.ScreenToWorldPoint(ThePopUpInGameplayManager.Instance.PopUpisShowing().transform.position);
									Vector2 _PosNew=Camera.main.ScreenToWorldPoint(Input.mousePosition);
									// A tap within 3 world units of the point derived from the
									// open popup leaves that popup as it is; only farther taps
									// close all popups and open this tower's.
									if(Vector2.Distance(_PosOld,_PosNew)>3)
									{
										TheAudioManager.So_Instance.Sound_ShowPoint();
										ThePopUpInGameplayManager.Instance.TurnOffAllPopUp();
										//show popup
										if(hit.collider.transform.position.x>=0)
										{
												ThePopUpInGameplayManager.Instance.Show_PopUpProperties_Left(hit.collider.gameObject);
												ThePopUpInGameplayManager.Instance.PopUp_Properties_Left.GetComponent<PropertiesPlayer>().m_objTowerWasChoosed=hit.collider.gameObject;
										}
										else
										{
												ThePopUpInGameplayManager.Instance.Show_PopUpProperties_Right(hit.collider.gameObject);
												ThePopUpInGameplayManager.Instance.PopUp_Properties_Right.GetComponent<PropertiesPlayer>().m_objTowerWasChoosed=hit.collider.gameObject;

										}
											
									}
							}
							else
							{
										TheAudioManager.So_Instance.Sound_ShowPoint();
										ThePopUpInGameplayManager.Instance.TurnOffAllPopUp();
										//show popup
										if(hit.collider.transform.position.x>=0)
										{
												ThePopUpInGameplayManager.Instance.Show_PopUpProperties_Left(hit.collider.gameObject);
												ThePopUpInGameplayManager.Instance.PopUp_Properties_Left.GetComponent<PropertiesPlayer>().m_objTowerWasChoosed=hit.collider.gameObject;
										}
										else
										{
												ThePopUpInGameplayManager.Instance.Show_PopUpProperties_Right(hit.collider.gameObject);
												ThePopUpInGameplayManager.Instance.PopUp_Properties_Right.GetComponent<PropertiesPlayer>().m_objTowerWasChoosed=hit.collider.gameObject;

										}
							}
							break;
						case "isBuildingPos":
							if(ThePopUpManager.Instance.ShowingPopup())
							{
									return;
							}
							if(TheSupportManager.Instance.m_eSkill!=TheSupportManager.SKILL.NoThing)
							{
								Instance.AlarmWrongPosForHero(Camera.main.ScreenToWorldPoint(Input.mousePosition));
							}
							else if(ThePopUpInGameplayManager.Instance.PopUpisShowing())
							{
									Vector2 _PosOld=Camera.main.ScreenToWorldPoint(ThePopUpInGameplayManager.Instance.PopUpisShowing().transform.position);
									Vector2 _PosNew=Camera.main.ScreenToWorldPoint(Input.mousePosition);
									if(Vector2.Distance(_PosOld,_PosNew)>3)
									{
													TheAudioManager.So_Instance.Sound_ShowPoint();
													ThePopUpInGameplayManager.Instance.TurnOffAllPopUp();
													// Marks the spot as selected and remembers it, then
													// opens the building popup on the Left for x>=0 and
													// on the Right otherwise.
													hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=m_sprBuildindPosOn;
													m_objPosWasChooseToBildTower=hit.collider.gameObject;
													//show popup
													if(m_objPosWasChooseToBildTower.transform.position.x>=0)
															ThePopUpInGameplayManager.Instance.Show_PopUpBuildingPlayer_Left();
													else
														ThePopUpInGameplayManager.Instance.Show_PopUpBuildingPlayer_Right();

									}
							}
							else
							{
									TheAudioManager.So_Instance.Sound_ShowPoint();
									ThePopUpInGameplayManager.Instance.TurnOffAllPopUp();
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=m_sprBuildindPosOn;
									m_objPosWasChooseToBildTower=hit.collider.gameObject;
									//show popup
									if(m_objPosWasChooseToBildTower.transform.position.x>=0)
											ThePopUpInGameplayManager.Instance.Show_PopUpBuildingPlayer_Left();
									else
										ThePopUpInGameplayManager.Instance.Show_PopUpBuildingPlayer_Right();
							}
							break;
						}
				}
				
		}

		
		/// <summary>
		/// Each call adds another listener to every button, so this is called once, from Start.
		/// </summary>
		void  ListenButton()
		{
				//set button event
				m_buPause.onClick.AddListener(()=>{SetButtonFunction(m_buPause);});
				m_buFaster.onClick.AddListener(()=>{SetButtonFunction(m_buFaster);});
				m_buPlaying.onClick.AddListener(()=>{SetButtonFunction(m_buPlaying);});
				m_buBuyCoin.onClick.AddListener(()=>{SetButtonFunction(m_buBuyCoin);});

		}
		
		/// <summary>
		/// Matches the button against the four fields. Pause and faster return early, while
		/// buy-coin falls through to the play check, which does not match it.
		/// </summary>
		void  SetButtonFunction(Button pButton)
		{
				//pause
				if(pButton==m_buPause)
				{
					TheAudioManager.So_Instance.Sound_Button_Click();
					TheGameStatusManager.Instance.SetPausing();
					return;
				}
      
				//faster
				if(pButton==m_buFaster)
				{
						TheAudioManager.So_Instance.Sound_Button_Click();
						// Switches between 1x and 2x and records the result so a resume brings
						// back the same speed. The button shows the sprite for the speed it will
						// switch to next. While paused it does nothing, so the game stays paused.
						if(Time.timeScale==0)
								return;
						if(Time.timeScale==1)
						{

								Time.timeScale=2;
								m_buFaster.GetComponent<Image>().sprite=m_buFast1x;
						}
						else
						{
								Time.timeScale=1;
								m_buFaster.GetComponent<Image>().sprite=m_buFast2x;
						}
						m_fPreTimeScale=Time.timeScale;
						return;
				}
        
				//show popup shop coin
				if(pButton==m_buBuyCoin)
				{
							TheAudioManager.So_Instance.Sound_Button_Click();
							ThePopUpManager.Instance.Show_PopUp_ShopCoin();
				}
				//golpay play
				if(pButton==m_buPlaying)
				{
						// Before the game starts, a press works only while iMyCurrentWave is 0; it
						// loads wave 0 and marks the game started.
						if(!m_bStartedGame)
						{
								if(ThePlayerManager.Instance.iMyCurrentWave==0)
								{
										TheAudioManager.So_Instance.Sound_StartBattle();
	                  m_buPlaying.image.sprite=m_sprPause;
										ShowTextWave();
										TheLevel.Instance.LoadWave(0);
										m_bStartedGame=true;
										m_objTextPause.SetActive(false);
										TheGameStatusManager.Instance.SetPlaying();
								}
						}
						else
						{
								TheAudioManager.So_Instance.Sound_Button_Click();
								//auto set start/playing
								PauseOrReSumeGame();
						}
				}

						
		}

		/// <summary>
		/// Toggles Time.timeScale between 0 and the saved speed. The play sprite and pause text
		/// change only once the game has started, so before the first wave only time stops.
		/// </summary>
		public void PauseOrReSumeGame()
		{
				// Does nothing unless TheStringDefine.isLoadedScene reports the Gameplay scene.
				if(TheStringDefine.isLoadedScene("Gameplay"))
				{
						//resume
						if(Time.timeScale==0)
						{
								// If faster had set 2x, resuming returns to 2 here rather than to
								// 1.
								Time.timeScale=m_fPreTimeScale;
								if(Instance.m_bStartedGame)
								{
											m_buPlaying.image.sprite=m_sprPause;
											m_objTextPause.SetActive(false);
								}
						}
						else
						{
								//pause
								Time.timeScale=0;
								if(Instance.m_bStartedGame)
								{
											m_buPlaying.image.sprite=m_sprPlay;
											m_objTextPause.SetActive(true);
								}
						}
				}
		}

		
		void  LoadLevel ()
		{
				// Without a ThePlayerManager no level path can be built, so nothing is
				// instantiated.
				if(ThePlayerManager.Instance==null)
				{
						Debug.Log("ThePlayerManager.Instance: NULL");
						return;
				}
				//test mode
				if(ThePlayerManager.Instance.m_bTestMode)
				{
						// Test mode loads from the grass world using the test level numbers,
						// whatever the current world is.
						_path="Levels/WORLD_GRASS/LEVEL_"+ThePlayerManager.Instance.iLevelTest+"_"+ThePlayerManager.Instance.iMiniLevelTest;
						Debug.Log("TEST MODE: LEVEL "+ThePlayerManager.Instance.iLevelTest+"_"+ThePlayerManager.Instance.iMiniLevelTest);
				}
				else
				{
						//main mode
					switch(ThePlayerManager.Instance.eCurrentWorld)
					{
					case ThePlayerManager.MY_WORLD.GRASS_LANDS:
							// Example: GRASS_LANDS with iLevelCurrent 2 and iMiniLevel 1 gives
							// Levels/WORLD_GRASS/LEVEL_2_1.
							_path="Levels/WORLD_GRASS/LEVEL_"+ThePlayerManager.Instance.iLevelCurrent+"_"+ThePlayerManager.Instance.iMiniLevel;
							break;
					case ThePlayerManager.MY_WORLD.SNOW_LANDS:
							_path="Levels/WORLD_SNOW/LEVEL_"+ThePlayerManager.Instance.iLevelCurrent+"_"+ThePlayerManager.Instance.iMiniLevel;
							break;
					case ThePlayerManager.MY_WORLD.FREEZE_LANDS:
							_path="Levels/WORLD_FREEZE/LEVEL_"+ThePlayerManager.Instance.iLevelCurrent+"_"+ThePlayerManager.Instance.iMiniLevel;
							break;	
					}
				}
				// Loads the prefab at _path from a Resources folder and places a copy in the
				// scene.
				Instantiate(Resources.Load(_path));
		}

		public void ShowTextWave()
		{
				// Returns when no wave board is assigned, which leaves m_txtWave unchanged as
				// well.
				if(!m_iWaveBoard)
					return;
				//select text
				m_iWaveBoard.SetActive(true);
				// iMyCurrentWave counts from 0. With iTotalWave 5, index 4 shows LAST WAVE; index
				// 2 shows WAVE 3, and the counter reads 3/5.
				if(ThePlayerManager.Instance.iMyCurrentWave==(TheLevel.Instance.iTotalWave-1))
				{
						m_iWaveBoard.GetComponentInChildren<Text>().text="LAST WAVE";
				}else
				{
						m_iWaveBoard.GetComponentInChildren<Text>().text="WAVE "+(ThePlayerManager.Instance.iMyCurrentWave+1);
				}
				m_txtWave.text=(ThePlayerManager.Instance.iMyCurrentWave+1)+"/"+TheLevel.Instance.iTotalWave;

		}
		
		public void ShowTextCoin()
		{
				//current coin
				GameObject _obj=m_txtCoin.gameObject;
				// Turning the text off and on again re-runs its enable callbacks, so anything
				// started on enable plays again with each coin update.
				_obj.SetActive(false);
				_obj.SetActive(true);
				m_txtCoin.text=ThePlayerManager.Instance.iMyCoin.ToString();
						
		}
		public void ShowTextHeart()
		{
				//current Heart
				if(ThePlayerManager.Instance.iHeart<0)
					ThePlayerManager.Instance.iHeart=0;
				m_txtHeart.text=ThePlayerManager.Instance.iHeart.ToString();

			
		}

		public void ArrowPointOn(Vector2 pPos,float pScale=1)
		{
				m_objArrowPoint.SetActive(true);
				m_objArrowPoint.transform.position=pPos;
				// pScale sets a uniform scale; the default of 1 leaves the arrow at unit size.
				m_objArrowPoint.transform.localScale=Vector3.one*pScale;
		}
		public void AlarmWrongPosForHero(Vector2 pPos)
		{
				//alarm
				m_objAlarmWrongPosForHero.SetActive(false);
				m_objAlarmWrongPosForHero.SetActive(true);
				m_objAlarmWrongPosForHero.transform.position=pPos;

		}
		public void ArrowPointOff()
		{
				// Skips the call when the arrow object is missing or destroyed.
				if(m_objArrowPoint)
					m_objArrowPoint.SetActive(false);
		}

		void OnApplicationQuit()
		{
			m_bIsShuttingDown=true;
		}

		void OnDisable()
		{
				// Both statics are nulled together whenever this component is disabled, including
				// when the scene unloads.
				TheLevel.Instance=null;
				TheGameStatusManager.Instance=null;
		}

		/// <summary>
		/// Treats the view as the box |x|&lt;12 and |y|&lt;8 in world units, so (11,7) is inside
		/// and (12,0) is not. A null or inactive transform counts as outside.
		/// </summary>
		public bool InPlaceCameraRendere(Transform pTran)
		{
				if(!pTran || !pTran.gameObject.activeInHierarchy)
						return false;
				if(Mathf.Abs(pTran.position.x)<12)
					if(Mathf.Abs(pTran.position.y)<8)
						return true;
				
				return false;
		
		}

}
