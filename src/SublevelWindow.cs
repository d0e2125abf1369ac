/*
 * Shows a two-page grid of level items for a chapter and lets the player pick one to play or
 * return to the chapter window. Start fills each item from GameData_mc.g_levels with its stars and
 * lock. Button handlers take a state code: 0 focuses the control and registers its action as
 * Controller.SingleTap, 1 runs the action at once, and 2 returns it to rest. m_selectItem tracks
 * the highlighted item, and m_currentItem remembers the last item Play acted on.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SublevelWindow : BaseWindow	
{
	public GameObject[] 	m_items;
	public Transform 		m_itemTrans;
	public GameObject 		m_selectItem;
	public GameObject 		m_currentItem;
	
	public GameObject 		m_backBtn;
	public GameObject 		m_lastBtn;
	public GameObject 		m_nextBtn;

	public SelectManager 	m_selector;
	public ChapterWindow 	m_chapterWindow;
	
	private Image fadeAway;
	
	private bool isFading;
	
	private float m_pageOffset = 600;
	private int m_page;
	private float fadeTimer;

	public void Start()
	{
		isFading = false;
		fadeTimer = 0;
		fadeAway = SelectManager.instance.fadeAway;
		
		m_itemTrans.localPosition = Vector3.zero;
		
		m_lastBtn.SetActive(false);
		
		foreach (GameObject tmpGO in m_items)
		{
			InitItem(tmpGO);
		}
		
		Controller.Back = BackPress;
	}
	
	private void InitItem(GameObject go)
    {
		Image lockImg = go.transform.Find("Content/Lock").GetComponent<Image>();
		Image star_1_0 = go.transform.Find("Content/star_1_0").GetComponent<Image>();
		Image star_1_1 = go.transform.Find("Content/star_1_1").GetComponent<Image>();
		Image star_2_0 = go.transform.Find("Content/star_2_0").GetComponent<Image>();
		Image star_2_1 = go.transform.Find("Content/star_2_1").GetComponent<Image>();
		Image star_3_0 = go.transform.Find("Content/star_3_0").GetComponent<Image>();
		Image star_3_1 = go.transform.Find("Content/star_3_1").GetComponent<Image>();
		
		Text     mainText  = go.transform.Find("Content/Name").GetComponent<Text>();
		star_1_1.canvasRenderer.SetAlpha(0);
		star_2_1.canvasRenderer.SetAlpha(0);
		star_3_1.canvasRenderer.SetAlpha(0);
		
		SubLevel sl = go.GetComponent<SubLevel>();
		// The SubLevel's ID indexes g_levels, and the record is stored on the component so Play
		// can read its chapter, number and lock state.
		GameData_mc.Level lvl = GameData_mc.g_levels[sl.ID];
		sl.level = lvl;
		sl.levelID = lvl.LevelID;
		mainText.text = "level " + sl.level.LevelID;
		
		// Filled stars start hidden; each earned star shows its filled image and hides its empty
		// one, e.g. star 2 lights stars 1 and 2 and leaves star 3 empty.
		if (lvl.star > 0) {
			star_1_1.canvasRenderer.SetAlpha(1);
			star_1_0.canvasRenderer.SetAlpha(0);
		}
		if (lvl.star > 1) {
			star_2_1.canvasRenderer.SetAlpha(1);
			star_2_0.canvasRenderer.SetAlpha(0);
		}
		if (lvl.star > 2) {
			star_3_1.canvasRenderer.SetAlpha(1);
			star_3_0.canvasRenderer.SetAlpha(0);
		}
		
		var isLocked = sl.level.isLocked;
		
		if (!isLocked) {
			lockImg.canvasRenderer.SetAlpha (0);
		} else {
			lockImg.canvasRenderer.SetAlpha (1);
		}
    }
	
	public void LastPage(GameObject go, int state)
	{
		if(state == 0)
		{
			go.transform.DOScale(1.1f, 0.2f);
			Controller.SingleTap = LastPage;
		}
		else if(state == 1)
		{
			LastPage();
		}
		else if(state == 2)
		{
			go.transform.DOScale(1f, 0.2f);
		}
	}

	void LastPage()
	{
		// Moves the container down one page unless already on the first; arriving at page 0, e.g.
		// from page 1, hides the previous-page button.
		if(m_page > 0)
		{
			m_itemTrans.DOMoveY(m_itemTrans.position.y - m_pageOffset, 0.5f);
			m_page--;
		}
		if(m_page == 0)
		{
			m_lastBtn.SetActive(false);
		}
	}

	public void NextPage(GameObject go, int state)
	{
		if(state == 0)
		{
			go.transform.DOScale(1.1f, 0.2f);
			Controller.SingleTap = NextPage;
		}
		else if(state == 1)
		{
			NextPage();
		}
		else if(state == 2)
		{
			go.transform.DOScale(1f, 0.2f);
		}
	}
	
	void NextPage()
	{
		// Only one page forward is allowed: from page 0 the container rises 600 units over half a
		// second, the previous-page button appears and m_page becomes 1.
		if(m_page < 1)
		{
			m_itemTrans.DOMoveY(m_itemTrans.position.y + m_pageOffset, 0.5f);
			m_lastBtn.SetActive(true);
			m_page++;			
		}
	}

	public void Operate(GameObject go, int state)
	{
		if(state == 0)
		{			
			Select(go);
			Controller.SingleTap = Play;
		}
		else if(state == 1)
		{
			if(m_currentItem == null || m_currentItem != go)
			{
				Select(go);
				Play ();
			}
		}
	}

	void Play()
	{
		// Skips when the selected item was already played, so a second tap on it has no effect.
		if(m_currentItem != m_selectItem)
		{	
			var sl = m_selectItem.GetComponent<SubLevel>();
			var isLocked = sl.level.isLocked;
			
			
			// Locked levels, or a fade running on SelectManager, only give the error sound;
			// otherwise the level name is saved, e.g. chapter 2 level 5 becomes "Level_2_5", and
			// the boost panel opens.
			if(!isLocked &&!SelectManager.instance.isFading){
				PlayerPrefs.SetString("currentLevelName", "Level_" + sl.level.ChapterID+"_"+sl.level.LevelID );
				BoostPanel.m_Instance.PanelIn();
				SelectManager.instance.PlayUISound("back");
			}else{
				SelectManager.instance.PlayUISound("error");
			}
			// Set even after the error sound, so the same item stays ignored until another one is
			// selected.
			m_currentItem = m_selectItem;
		}
	}

	void Select(GameObject go)
	{
		// Reselecting the same item does nothing; otherwise the previous item returns to rest
		// before the new one is enlarged and shows its active background.
		if(m_selectItem == null || m_selectItem != go){
			if(m_selectItem != null) {
				UnSelect(m_selectItem);
			}
			go.transform.DOScale(1.1f, 0.2f);

			SelectManager.instance.PlayUISound("select");

			var deactive = go.transform.Find("BG/Deactived");
			var actived = go.transform.Find("BG/Actived");
			
			deactive.gameObject.SetActive(false);
			actived.gameObject.SetActive(true);
			m_selectItem = go;
		}
	}

	void UnSelect(GameObject go)
	{
		go.transform.DOScale(1f, 0.2f);
		var deactive = go.transform.Find("BG/Deactived");
		var actived = go.transform.Find("BG/Actived");
		
		deactive.gameObject.SetActive(true);
		actived.gameObject.SetActive(false);
	}

	public void UnSelectAndOperate()
	{
		// Returns both tracked items and all three buttons to rest, then points both Controller
		// handlers at DoNothing so input no longer reaches this window.
		if(m_selectItem != null)
		{
			UnSelect(m_selectItem);
			m_selectItem = null;
		}
		
		if(m_currentItem != null)
		{
			UnSelect(m_currentItem);
			m_currentItem = null;
		}
	
		LastPage(m_lastBtn, 2);
		NextPage(m_nextBtn, 2);
		Back(m_backBtn, 2);		
		
		Controller.SingleTap = Controller.DoNothing;
		Controller.Back = Controller.DoNothing;
	}
	
	public void Back(GameObject go, int state)
	{
		if(state == 0)
		{
			go.transform.Find("Active").gameObject.SetActive(true);
			go.transform.DOScale(1.1f, 0.2f);
			Controller.SingleTap = Back;
		}
		else if(state == 1)
		{
			Back();
		}
		else if(state == 2)
		{
			go.transform.Find("Active").gameObject.SetActive(false);
			go.transform.DOScale(1f, 0.2f);
		}
	}

	/// <summary>
	/// Both back paths reload all game data before showing and initializing the chapter window;
	/// Back also plays the back sound.
	/// </summary>
	public override void BackPress()
	{
		GameData_mc.GetAllData();
		SelectManager.instance.ShowWindow(SelectManager.instance.m_chapterWindow);
		SelectManager.instance.m_chapterWindow.Init();
	}

	public void Back()
	{
		SelectManager.instance.PlayUISound("back");
		GameData_mc.GetAllData();
		SelectManager.instance.ShowWindow(SelectManager.instance.m_chapterWindow);
		SelectManager.instance.m_chapterWindow.Init();
	}
}
