/*
 * Routes gaze input for the menu scene. While the game state is InUI, a ray is cast forward from
 * this object each frame, and the name of the hit collider's GameObject picks the window handler
 * to run. Handlers get the hit object and an int state through AddTime, or no arguments for
 * background hits. ShowWindow hides every other window in m_windows and records the current one,
 * which BackTap later hides. Awake reads the saved last level and fail flag to reopen a chapter or
 * sublevel window, then clears both keys, and Update also runs a fade-in at start and a fade-out
 * that loads the Loading scene.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG;
using DG.Tweening;

public class SelectManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened manager; window classes reach PlayUISound and
	/// ShowWindow through it.
	/// </summary>
	public static SelectManager instance;
	Ray aray;
	/// <summary>
	/// Hit result reused by Tap and Update and overwritten on every raycast.
	/// </summary>
	RaycastHit ahit = new RaycastHit ();
	/// <summary>
	/// Gaze reticle; Update reactivates it in the UI state, and Hide and Show park it far away or
	/// return it to the local origin.
	/// </summary>
	public GameObject m_target;
	public Image m_TargetImgNode;
	float FillTime;

	public GameObject m_mainObj;
	/// <summary>
	/// Last window passed to ShowWindow(BaseWindow); BackTap hides it unless it is the main window.
	/// </summary>
	public BaseWindow m_currentWindow;
	public MainWindow m_mainWindow;
	public ChapterWindow m_chapterWindow;
	public ShopWindow m_shopWindow;

	public SublevelWindow m_sublevelWindow_1;
	public SublevelWindow m_sublevelWindow_2;
	public SublevelWindow m_sublevelWindow_3;
	public SublevelWindow m_sublevelWindow_4;
	public SublevelWindow m_sublevelWindow_5;
	public SublevelWindow m_sublevelWindow_6;

	/// <summary>
	/// Every window that ShowWindow and HideAll loop over; the loops call Hide on each entry, so
	/// none may be null.
	/// </summary>
	public BaseWindow[] m_windows;
	public BoostPanel m_boostPanel;
	/// <summary>
	/// Last WindowState passed to ShowWindow(WindowState), None included; ShowWindow(BaseWindow)
	/// alone does not update it.
	/// </summary>
	public WindowState m_state;
	public GameObject m_mainPanel;

	

	/// <summary>
	/// Window identifiers for ShowWindow(WindowState); None shows nothing.
	/// </summary>
	public enum WindowState
	{
		None,
		MainWindow,
		ShopWindow,
		ChapterWindow,
		SublevelWionow_1,
		SublevelWionow_2,
		SublevelWionow_3,
		SublevelWionow_4,
		SublevelWionow_5,
		SublevelWionow_6,
	}

	public xmAudioCtrl m_audioCtrl;

	public Image fadeAway;
	/// <summary>
	/// When true, Update raises the overlay alpha and loads the Loading scene once fadeTimer passes
	/// 1.
	/// </summary>
	public bool isFading;
	/// <summary>
	/// True from Awake until the fade-in reaches 0.
	/// </summary>
	public bool isShowing;

	/// <summary>
	/// Alpha shared by both fades: the fade-in lowers it from 1 and the fade-out raises it from
	/// wherever the fade-in stopped, slightly below 0.
	/// </summary>
	public float fadeTimer;
	/// <summary>
	/// Stored under the LevelLoaded key just before the Loading scene is loaded.
	/// </summary>
	public string levelName;
	
	/// <summary>
	/// Both values come from PlayerPrefs in Awake, and both keys are reset to 0 at its end.
	/// </summary>
	int lastLevel;
	int levelFail;

	void Awake()
	{
		instance = this;
		m_TargetImgNode.fillAmount = 1;
		GameData_mc.GetAllData ();
		
		isShowing = true;
		fadeTimer = 1;
		// Game time runs 1.25 times faster, which also speeds the deltaTime-driven fades: going
		// from 1 to 0 takes 0.8 real seconds.
		Time.timeScale = 1.25f;
		if(PlayerPrefs.HasKey("headMasterLevelFail"))
		{
			levelFail = PlayerPrefs.GetInt("headMasterLevelFail");
		}
		else
		{
			levelFail = 0;
		}
	
		// A missing key or a value of 0 or less means no level to return to, so Awake opens no
		// window.
		if (PlayerPrefs.HasKey ("headMasterLastLevel") && PlayerPrefs.GetInt("headMasterLastLevel") > 0)
		{
			lastLevel = PlayerPrefs.GetInt("headMasterLastLevel");
			
			// Saved levels map three per sublevel index (1 to 3 give 0, 4 to 6 give 1). A multiple
			// of 3 is the last of its group: without a failure the chapter list opens; with one
			// the same group reopens, e.g. 6 gives 6 / 3 - 1 = 1. Other levels use integer
			// division, e.g. 7 gives 7 / 3 = 2.
			if(lastLevel % 3 == 0)
			{
				// Only a stored fail value of exactly 1 counts as a failure.
				if(levelFail != 1)
				{
					m_mainWindow.Chapter();
					
				}
				else
				{
					m_chapterWindow.EnterSubLevel(lastLevel / 3 - 1);
				}
			}
			else
			{
				m_chapterWindow.EnterSubLevel(lastLevel / 3);
			}
		}


		
		
		// Clearing both keys makes the return jump happen once per saved result, so the next
		// launch opens no window from them.
		PlayerPrefs.SetInt("headMasterLevelFail", 0);
		PlayerPrefs.SetInt("headMasterLastLevel", 0);

	}
	public void Tap()
	{
		aray = new Ray(this.transform.position, this.transform.forward);
		if (Physics.Raycast(aray, out ahit)) 
		{
			switch (ahit.collider.name) 
			{
			default:
				break;
			}
		}
	}
	/// <summary>
	/// Hides the current window unless it is the main one, and does nothing when there is none; it
	/// opens no other window.
	/// </summary>
	public void BackTap()
	{
		if (m_currentWindow != null && m_currentWindow != m_mainWindow) {
			m_currentWindow.Hide();
		}
	}
	/// <summary>
	/// Runs a window handler with state 1, the confirm step, without the state-0 highlight that
	/// gaze hits give.
	/// </summary>
	public void TapExecute(UnityAction<GameObject,int> act, GameObject go)
	{
		act.Invoke (go, 1);
	}
	/// <summary>
	/// Advances the fades, then routes gaze hits. The routing runs every frame in the InUI state,
	/// so the handler for the gazed object is called again on each frame the ray stays on it.
	/// </summary>
	void Update () 
	{
		if (isShowing) 
		{
			fadeTimer -= Time.deltaTime;
			fadeAway.canvasRenderer.SetAlpha(fadeTimer);

			// Alpha is set to exactly 0 because fadeTimer overshoots below 0 on the last frame.
			if(fadeTimer < 0.0f)
			{
				isShowing = false;
				fadeAway.canvasRenderer.SetAlpha(0.0f);
			}
	
		}

		if (isFading)
		{

			fadeTimer += Time.deltaTime;
			fadeAway.canvasRenderer.SetAlpha(fadeTimer);
			// Past 1, alpha is set to full, and levelName is saved before the Loading scene
			// replaces this one.
			if(fadeTimer > 1)
			{
				fadeAway.canvasRenderer.SetAlpha(1.0f);
				isFading = false;
				PlayerPrefs.SetString("LevelLoaded", levelName);
				Application.LoadLevel("Loading");
			}
		}


		if (GameData_mc.g_gameState == GameData_mc.GameState.InUI) 
		{
			// Reactivating the reticle uses up that frame; raycasting starts on the next frame.
			if (!m_target.activeSelf) 
			{
				m_target.SetActive (true);
			}
			else
			{
				// An inactive fill image ends Update for the frame; the fades above have already
				// run.
				if (!m_TargetImgNode.IsActive()) 
				{
					return;
				}



				aray = new Ray(this.transform.position, this.transform.forward);
				if (Physics.Raycast(aray, out ahit)) 
				{
					// Cases match the hit GameObject's name exactly and case-sensitively, so
					// renaming a scene object stops its case from firing.
					switch (ahit.collider.name) 
					{
						//MainWindow
						case "MainWindow":
							// Background colliders use the no-argument AddTime, which lets the
							// window clear its selection while the gaze rests off the items.
							AddTime(m_mainWindow.UnSelectAll);
						break;

						case "Play":
							AddTime(m_mainWindow.ShowChapter, ahit.collider.gameObject);

						break;

						case "Weapon":
							AddTime(m_mainWindow.ShowShop, ahit.collider.gameObject);
						break;

						//ShopWindow

						case "ShopUnlockBG":
							AddTime(m_shopWindow.UnSelectAndOperate);

						break;
						case "ShopPopUp":
							AddTime(m_shopWindow.UnSelectAndOperate);
						
						break;
						case "ShopNo":
							AddTime(ShopPayment.m_Instance.QuitPurchase, ahit.collider.gameObject);

						break;
						case "ShopYes":
							AddTime(ShopPayment.m_Instance.ViewerPurchases, ahit.collider.gameObject);

						break;
						case "ShopOk":
							AddTime(ShopPayment.m_Instance.QuitPopUp, ahit.collider.gameObject);


						break;
						
						case "ShopWindow":
							AddTime(m_shopWindow.UnSelectAndOperate);

						break;
						case "ShopBack":
							AddTime(m_shopWindow.Back, ahit.collider.gameObject);

						break;

						case "SItem_0":
							// Shop items 0 to 2 have their own handlers, which record the item
							// number 1 to 3; items 3 and 4 share Operate, which leaves the
							// recorded number unchanged.
							AddTime(m_shopWindow.Operate_1, ahit.collider.gameObject);
						break;

						case "SItem_1":
							AddTime(m_shopWindow.Operate_2, ahit.collider.gameObject);
						break;

						case "SItem_2":
							AddTime(m_shopWindow.Operate_3, ahit.collider.gameObject);
						break;
						case "SItem_3":
							AddTime(m_shopWindow.Operate, ahit.collider.gameObject);
						break;
						case "SItem_4":
							AddTime(m_shopWindow.Operate, ahit.collider.gameObject);
						break;
						
						//ChapterWindow

						case "ChapterWindow":
							AddTime(m_chapterWindow.UnSelectAndOperate);

						break;
						case "UnlockBG":
							AddTime(m_chapterWindow.UnSelectAndOperate);

						break;
						case "PopUp":
							AddTime(m_chapterWindow.UnSelectAndOperate);

						break;
						case "ChapterBack":
							AddTime(m_chapterWindow.Back, ahit.collider.gameObject);
						break;

						case "LastPage":
							AddTime(m_chapterWindow.LastPage, ahit.collider.gameObject);
						
						break;

						case "NextPage":
							AddTime(m_chapterWindow.NextPage, ahit.collider.gameObject);

						break;

						case "CItem_0":
							// All six chapter items share one handler, which tells them apart by
							// the hit object.
							AddTime(m_chapterWindow.Operate, ahit.collider.gameObject);

						break;

						case "CItem_1":
							AddTime(m_chapterWindow.Operate, ahit.collider.gameObject);

						break;

						case "CItem_2":
							AddTime(m_chapterWindow.Operate, ahit.collider.gameObject);

						break;
						case "CItem_3":
							AddTime(m_chapterWindow.Operate, ahit.collider.gameObject);


						break;
						case "CItem_4":
							AddTime(m_chapterWindow.Operate, ahit.collider.gameObject);


						break;
						case "CItem_5":
							AddTime(m_chapterWindow.Operate, ahit.collider.gameObject);

						break;
						case "PrePage":
							// PrePage calls the same LastPage handler as the LastPage collider.
							AddTime(m_chapterWindow.LastPage, ahit.collider.gameObject);

						break;

						case "UnlockNo":
							AddTime(m_chapterWindow.QuitUnlock, ahit.collider.gameObject);

						break;
						case "UnlockYes":
							AddTime(m_chapterWindow.ViewerPurchases, ahit.collider.gameObject);

						break;
						case "popupOk":
							AddTime(m_chapterWindow.QuitPopUp, ahit.collider.gameObject);

						break;

						case "UnlockAll":
							AddTime(m_chapterWindow.UnlockAll, ahit.collider.gameObject);

						break;
						case "Shop":
							AddTime(m_chapterWindow.Shop, ahit.collider.gameObject);

						break;

						//SublevelWindow_1

						case "SublevelWindow_1":
							AddTime(m_sublevelWindow_1.UnSelectAndOperate);
						break;

						//SublevelWindow_2

						case "SublevelWindow_2":
							AddTime(m_sublevelWindow_2.UnSelectAndOperate);
						break;
						//SublevelWindow_3

						case "SublevelWindow_3":
							AddTime(m_sublevelWindow_3.UnSelectAndOperate);
						break;
						//SublevelWindow_4

						case "SublevelWindow_4":
							AddTime(m_sublevelWindow_4.UnSelectAndOperate);
						break;
						//SublevelWindow_5

						case "SublevelWindow_5":
							AddTime(m_sublevelWindow_5.UnSelectAndOperate);
						break;
						//SublevelWindow_6

						case "SublevelWindow_6":
							AddTime(m_sublevelWindow_6.UnSelectAndOperate);
						break;

						case "SLBack_1":
							AddTime(m_sublevelWindow_1.Back, ahit.collider.gameObject);
							break;
						case "SLBack_2":
							AddTime(m_sublevelWindow_2.Back, ahit.collider.gameObject);
							break;
						case "SLBack_3":
							AddTime(m_sublevelWindow_3.Back, ahit.collider.gameObject);
							break;
						case "SLBack_4":
							AddTime(m_sublevelWindow_4.Back, ahit.collider.gameObject);
							break;
						case "SLBack_5":
							AddTime(m_sublevelWindow_5.Back, ahit.collider.gameObject);
							break;
						case "SLBack_6":
							AddTime(m_sublevelWindow_6.Back, ahit.collider.gameObject);
							break;

						case "SLItem_0":
							// Sublevel items are numbered across all windows, three per window:
							// item n goes to window n / 3 + 1, e.g. SLItem_7 goes to window 3.
							AddTime(m_sublevelWindow_1.Operate, ahit.collider.gameObject);
						break;

						case "SLItem_1":
							AddTime(m_sublevelWindow_1.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_2":
							AddTime(m_sublevelWindow_1.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_3":
							AddTime(m_sublevelWindow_2.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_4":
							AddTime(m_sublevelWindow_2.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_5":
							AddTime(m_sublevelWindow_2.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_6":
							AddTime(m_sublevelWindow_3.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_7":
							AddTime(m_sublevelWindow_3.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_8":
							AddTime(m_sublevelWindow_3.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_9":
							AddTime(m_sublevelWindow_4.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_10":
							AddTime(m_sublevelWindow_4.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_11":
							AddTime(m_sublevelWindow_4.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_12":
							AddTime(m_sublevelWindow_5.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_13":
							AddTime(m_sublevelWindow_5.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_14":
							AddTime(m_sublevelWindow_5.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_15":
							AddTime(m_sublevelWindow_6.Operate, ahit.collider.gameObject);
						break;
						case "SLItem_16":
							AddTime(m_sublevelWindow_6.Operate, ahit.collider.gameObject);
							
						break;
						case "SLItem_17":
							AddTime(m_sublevelWindow_6.Operate, ahit.collider.gameObject);
						break;
						//BoostWindow		
						case "BoostWindow":
							AddTime(m_boostPanel.UnSelectAndOperate);

						break;
						case "BoostUnlockBG":
							AddTime(m_boostPanel.UnSelectAndOperate);

						break;
						case "BoostPopUp":
							AddTime(m_boostPanel.UnSelectAndOperate);

						break;
						case "BoostNo":
							AddTime(m_boostPanel.QuitPurchase, ahit.collider.gameObject);
						
						break;
						case "BoostYes":
							AddTime(m_boostPanel.ViewerPurchases, ahit.collider.gameObject);
						
						break;
						case "BoostOk":
							AddTime(m_boostPanel.QuitPopUp, ahit.collider.gameObject);
						
						break;
						case "BoostBack":
							AddTime(m_boostPanel.Back, ahit.collider.gameObject);
						
						break;
						case "BoostPlay":
							AddTime(m_boostPanel.StartGame, ahit.collider.gameObject);

						break;
						case "boost_1":
							// All three boost buttons share SelectItem, which receives the hit
							// object.
							AddTime(m_boostPanel.SelectItem, ahit.collider.gameObject);

						break;
						case "boost_2":
							AddTime(m_boostPanel.SelectItem, ahit.collider.gameObject);

						break;
						case "boost_3":
							AddTime(m_boostPanel.SelectItem, ahit.collider.gameObject);

						break;
						default:
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the named clip at half volume.
	/// </summary>
	public void PlayUISound(string clip)
	{
		m_audioCtrl.PlaySoundWithVol (clip, 0.5f);
	}
	/// <summary>
	/// FillTime is never assigned in this class, so it stays 0 and every gaze hit passes state 0
	/// (highlight); state 1 comes only through TapExecute.
	/// </summary>
	void AddTime(UnityAction<GameObject, int> act, GameObject go) 
	{
		if (FillTime < 1.5f) 
		{
			act.Invoke(go, 0);
		}
		if (FillTime >= 1.5f)
		{
			act.Invoke(go, 1);
		}
	}
	/// <summary>
	/// Overload for handlers without parameters; it calls them on every hit, with no state choice.
	/// </summary>
	void AddTime(UnityAction act) 
	{
		act.Invoke();
	}
	/// <summary>
	/// Hides every listed window without changing m_currentWindow or the game state.
	/// </summary>
	public void HideAll()
	{
		for(int i = 0; i < m_windows.Length; i ++)
		{
			m_windows[i].Hide();
		}
	}
	/// <summary>
	/// Leaves the menu for gameplay: moves the reticle far off, disables the panel and sets InGame,
	/// which stops the gaze routing in Update.
	/// </summary>
	public void Hide()
	{
		m_target.transform.localPosition = new Vector3 (99999, 99999, 99999);
		m_mainPanel.SetActive (false);
		GameData_mc.g_gameState = GameData_mc.GameState.InGame;
	}
	/// <summary>
	/// Reverses Hide: the reticle returns to the local origin, the panel turns on and the state
	/// becomes InUI.
	/// </summary>
	public void Show()
	{
		m_target.transform.localPosition = new Vector3 (0, 0, 0);
		m_mainPanel.SetActive (true);
		GameData_mc.g_gameState = GameData_mc.GameState.InUI;
	}

	/// <summary>
	/// Makes baseWindow the only visible window: it enters the UI state if needed, hides every
	/// other entry of m_windows, then shows baseWindow, which need not be in the array.
	/// </summary>
	public void ShowWindow(BaseWindow baseWindow)
	{

		if (GameData_mc.g_gameState != GameData_mc.GameState.InUI) 
		{
			Show ();
		}
		for(int i = 0; i < m_windows.Length; i ++)
		{
			if (m_windows [i] != baseWindow) 
			{
				m_windows[i].Hide();
			}
		}
		m_currentWindow = baseWindow;
		baseWindow.Show ();
	}
	/// <summary>
	/// Maps a WindowState to its window field and shows it; None shows nothing but is still stored
	/// in m_state.
	/// </summary>
	public void ShowWindow(WindowState state)
	{
		switch (state) 
		{
		case WindowState.None:
			break;
		case WindowState.MainWindow:
			ShowWindow (m_mainWindow);
			break;
		case WindowState.ShopWindow:
			ShowWindow (m_shopWindow);
			break;
		case WindowState.ChapterWindow:
			ShowWindow (m_chapterWindow);
			break;
		case WindowState.SublevelWionow_1:
			ShowWindow (m_sublevelWindow_1);
			break;
		case WindowState.SublevelWionow_2:
			ShowWindow (m_sublevelWindow_2);
			break;
		case WindowState.SublevelWionow_3:
			ShowWindow (m_sublevelWindow_3);
			break;
		case WindowState.SublevelWionow_4:
			ShowWindow (m_sublevelWindow_4);
			break;
		case WindowState.SublevelWionow_5:
			ShowWindow (m_sublevelWindow_5);
			break;
		case WindowState.SublevelWionow_6:
			ShowWindow (m_sublevelWindow_6);
			break;
		}
		m_state = state;

	}


}
