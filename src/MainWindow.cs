/*
 * Main menu window that registers itself as SelectManager's current window on Awake and switches
 * to the chapter or shop window. ShowShop and ShowChapter ignore their state argument: each
 * highlights its button and arms Controller.SingleTap. The tap then deactivates this window,
 * initialises and shows the target, and sets Time.timeScale to 1.25.
 */
using UnityEngine;
using DG.Tweening;

public class MainWindow : BaseWindow
{
	public SelectManager m_selector;
	public ChapterWindow m_chapterWindow;
	public ShopWindow m_shopWindow;
	public Transform m_playBtn;
    public Transform m_shopBtn;

	void Awake()
	{
		Init();
	}
	void Init()
	{
		m_selector.m_currentWindow = this;
	}
	public void Exit()
	{
        OVRManager.PlatformUIConfirmQuit();
    }
    public void ShowShop(GameObject go, int state)
	{
		Controller.SingleTap = Shop; 
		go.transform.DOScale(1.1f, 0.2f);
		Transform active = go.transform.Find("Active");
		active.gameObject.SetActive(true);
	}
	void Shop()
	{
		this.gameObject.SetActive(false);
		m_shopWindow.Init();
		m_selector.ShowWindow(m_shopWindow);
        Time.timeScale = 1.25f;
	}

	public void ShowChapter(GameObject go, int state)
	{
		Controller.SingleTap = Chapter; 
		go.transform.DOScale(1.1f, 0.2f);
		Transform active = go.transform.Find("Active");
		active.gameObject.SetActive(true);
	}
	public void Chapter()
	{
		this.gameObject.SetActive(false);
		m_chapterWindow.Init();
		m_selector.ShowWindow(m_chapterWindow);
		SelectManager.instance.PlayUISound("back");
        Time.timeScale = 1.25f;
	}

	/// <summary>
	/// Disarms the tap and returns both buttons to scale 1 with Active hidden.
	/// </summary>
	public void UnSelectAll()
	{
		Controller.SingleTap = Controller.DoNothing;
		m_playBtn.DOScale(1f, 0.2f);
		m_shopBtn.DOScale(1f, 0.2f);
		m_playBtn.Find("Active").gameObject.SetActive(false);
		m_shopBtn.Find("Active").gameObject.SetActive(false);
    }
}
