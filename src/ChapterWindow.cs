/*
 * Drives the chapter selection window. Init binds each item to its GameData_mc chapter, shows
 * GameData_mc.starsGot and resets to page 0 of two. Items sit three per page (page = ID / 3) on a
 * container that slides 600 units per page turn, and items off the current page ignore input.
 * Tapping an unlocked chapter opens its SublevelWindow through SelectManager, while a locked one
 * opens the unlock dialog, whose yes button sends the chapter to Payment unless the network is
 * unreachable. Buttons use a state protocol (0 arms Controller.SingleTap, 1 acts, 2 clears the
 * highlight), and Payment.isPurchasing marks an open purchase.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SmartLocalization;

public class ChapterWindow : BaseWindow
{
	public GameObject[] m_items;
	public Transform m_itemTrans;
	/// <summary>
	/// Item currently highlighted; Select replaces it and shrinks the previous one.
	/// </summary>
	public GameObject m_selectItem;
	/// <summary>
	/// Item Play last acted on; Play does nothing while this equals m_selectItem, so the same item
	/// cannot fire twice until the selection changes or UnSelectAndOperate clears it.
	/// </summary>
	public GameObject m_currentItem;
	public GameObject m_backBtn;
	public GameObject m_lastBtn;
	public GameObject m_nextBtn;
    public GameObject m_unlockNoBtn;
    public GameObject m_unlockYesBtn;
    public GameObject m_popupOkBtn;
    public GameObject m_unlockAll;
    public GameObject m_shopBtn;
	public SelectManager m_selector;
	public MainWindow m_mainWindow;
    public ShopWindow m_shopWindow;
	/// <summary>
	/// Indexed by chapter ID in EnterSubLevel, so its order must match the IDs held by
	/// ChapterItemInfo.
	/// </summary>
	public SublevelWindow[] m_sublevelWindow;

    public Transform unlockPanel;
    public Transform popupPanel;
    public Text m_gold;
    public Text popupText;
    public Text unlockText;

    /// <summary>
    /// Chapter ID stored by Play, or 5 by UnlockAllChapters; CheckPurchases passes it minus one to
    /// Payment, so 5 becomes 4.
    /// </summary>
    int chapterToBeUnlocked;
    /// <summary>
    /// Only ever 0 or 1; NextPage and LastPage set it and the ID / 3 checks compare against it.
    /// </summary>
    public int m_page;
    public Text page;
    /// <summary>
    /// Vertical distance the item container moves on each page turn.
    /// </summary>
    float m_pageOffset = 600f;

	public void Init()
	{
		// The container at the origin matches page 0, the label "1" and only the next button
		// visible, as set below.
		m_itemTrans.localPosition = Vector3.zero;
        m_gold.text = GameData_mc.starsGot.ToString();
        unlockPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
        popupPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
        m_page = 0;
        m_lastBtn.SetActive(false);
        m_nextBtn.SetActive(true);
        page.text = "1";
		foreach (GameObject item in m_items)
		{
			InitItem(item);
		}
	}
    /// <summary>
    /// Yes button of the unlock dialog.
    /// </summary>
    public void ViewerPurchases(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.Find("Active").gameObject.SetActive(true);
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = CheckPurchases;
        }
        else if (state == 1)
        {
            CheckPurchases();
        }
        else if (state == 2)
        {
            go.transform.Find("Active").gameObject.SetActive(false);
            go.transform.DOScale(1f, 0.2f);
        }
    }
    /// <summary>
    /// Flags a purchase; with no network it replaces the unlock dialog with the popup, otherwise it
    /// passes chapterToBeUnlocked - 1 to Payment.UnlockChapter.
    /// </summary>
    void CheckPurchases()
    {
        Payment.m_Instance.isPurchasing = true;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            unlockPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
            popupPanel.localPosition = new Vector3(0f, 47f, -23f);
            popupText.text = "Network is unavailable";
        }
        else
        {
            Payment.m_Instance.UnlockChapter(chapterToBeUnlocked - 1);
        }
    }

    /// <summary>
    /// Clears the purchase flag and moves the popup away; the unlock dialog was already moved away
    /// when the popup was raised.
    /// </summary>
    void PopUpOut()
    {
        Payment.m_Instance.isPurchasing = false;
        popupPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
    }

    public void QuitPopUp(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.Find("Active").gameObject.SetActive(true);
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = PopUpOut;
        }
        else if (state == 1)
        {
            PopUpOut();
        }
        else if (state == 2)
        {
            go.transform.Find("Active").gameObject.SetActive(false);
            go.transform.DOScale(1f, 0.2f);
        }
    }
    /// <summary>
    /// Shop and unlock-all buttons use their own highlight: state 0 shows Active, hides flash,
    /// turns the Mask off and scales to 0.68, and state 2 reverses this at 0.62.
    /// </summary>
    public void Shop(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.Find("Active").gameObject.SetActive(true);
            go.transform.Find("flash").gameObject.SetActive(false);
            go.GetComponent<Mask>().enabled = false;
            go.transform.DOScale(0.68f, 0.2f);
            Controller.SingleTap = Shop;
        }
        else if (state == 1)
        {
            Shop();
        }
        else if (state == 2)
        {
            go.transform.Find("Active").gameObject.SetActive(false);
            go.transform.Find("flash").gameObject.SetActive(true);
            go.GetComponent<Mask>().enabled = true;
            go.transform.DOScale(0.62f, 0.2f);
        }
    }
    /// <summary>
    /// Shows the shop window through m_selector, then initialises the shop window held by
    /// SelectManager.
    /// </summary>
    void Shop()
    {
		SelectManager.instance.PlayUISound("back");
		m_selector.ShowWindow(m_shopWindow);
		SelectManager.instance.m_shopWindow.Init();
    }

    public void UnlockAll(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.Find("Active").gameObject.SetActive(true);
            go.transform.Find("flash").gameObject.SetActive(false);
            go.GetComponent<Mask>().enabled = false;
            go.transform.DOScale(0.68f, 0.2f);
            Controller.SingleTap = UnlockAllChapters;
        }
        else if (state == 1)
        {
            UnlockAllChapters();
        }
        else if (state == 2)
        {
            go.transform.Find("Active").gameObject.SetActive(false);
            go.transform.Find("flash").gameObject.SetActive(true);
            go.GetComponent<Mask>().enabled = true;
            go.transform.DOScale(0.62f, 0.2f);
        }
    }
    /// <summary>
    /// Flags a purchase and checks chapters 0 to 4. If none is locked it shows a popup instead of
    /// the unlock dialog; otherwise it raises the all-chapters prompt and records 5. The error
    /// sound plays in both cases.
    /// </summary>
    void UnlockAllChapters()
    {
        Payment.m_Instance.isPurchasing = true;

        if (GameData_mc.g_chapters[0].isLocked == false && GameData_mc.g_chapters[1].isLocked == false && GameData_mc.g_chapters[2].isLocked == false && GameData_mc.g_chapters[3].isLocked == false && GameData_mc.g_chapters[4].isLocked == false)
        {
            unlockPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
            popupPanel.localPosition = new Vector3(0f, 47f, -23f);
            popupText.text = "All chapters have been unlocked";
        }
        else
        {
            UnlockChapter(6);
            chapterToBeUnlocked = 5;
        }
        SelectManager.instance.PlayUISound("error");
    }

    void UnlockOut()
    {
        Payment.m_Instance.isPurchasing = false;
        unlockPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
    }

    public void QuitUnlock(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.Find("Active").gameObject.SetActive(true);
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = UnlockOut;
        }
        else if (state == 1)
        {
            UnlockOut();
        }
        else if (state == 2)
        {
            go.transform.Find("Active").gameObject.SetActive(false);
            go.transform.DOScale(1f, 0.2f);
        }
    }
    /// <summary>
    /// Only sets the prompt text and moves the unlock dialog to (0, 47, -23); payment starts later
    /// from CheckPurchases. The value 6 picks the all-chapters wording and any other value the
    /// single-chapter wording.
    /// </summary>
    public void UnlockChapter(int chapter)
    {
        Payment.m_Instance.isPurchasing = true;

        if (chapter == 6)
        {
            unlockText.text = "Pay $2.99 to unlock all chapters";
        }
        else
        {
            unlockText.text = "Pay $0.99 to unlock this chapter";
        }

        unlockPanel.localPosition = new Vector3(0f, 47f, -23f);
    }

    /// <summary>
    /// Binds the item to GameData_mc.g_chapters[ID] and shows either the lock or the star text,
    /// e.g. starsGot 7 and fullStar 15 give "7/15". Needs the children Content/Lock and
    /// Content/Score_Star/Star.
    /// </summary>
    void InitItem(GameObject go)
    {
        Transform _lock = go.transform.Find("Content/Lock");
        Text starText = go.transform.Find("Content/Score_Star/Star").GetComponent<Text>();
        ChapterItemInfo chapterInfo = go.GetComponent<ChapterItemInfo>();
        int i = chapterInfo.ID;
        GameData_mc.Chapter chapter = GameData_mc.g_chapters[i];
        chapterInfo.chapter = chapter;
        if (chapterInfo.chapter.isLocked == false)
        {
            _lock.gameObject.SetActive(false);
            starText.text = chapterInfo.chapter.starsGot.ToString() + "/" + chapterInfo.chapter.fullStar.ToString();
        }
        else
        {
			_lock.gameObject.SetActive(true);
            starText.text = string.Empty;
        }
    }

    public void LastPage(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = LastPage;
        }
        else if (state == 1)
        {
            LastPage();
        }
        else if (state == 2)
        {
            go.transform.DOScale(1f, 0.2f);
        }
    }
    /// <summary>
    /// Acts only from page 1: slides the container down by the offset over 0.5 s, hides the
    /// previous button and shows next after the same 0.5 s as the tween.
    /// </summary>
    void LastPage()
    {
        if (m_page > 0)
        {
            m_itemTrans.DOMoveY(m_itemTrans.position.y - m_pageOffset, 0.5f);
            m_lastBtn.SetActive(false);
            // Invoke finds the method by its name string, so renaming ShowNextButton breaks this
            // call without a compile error.
            Invoke("ShowNextButton", 0.5f);
            m_page = 0;
            page.text = "1";
        }
    }

    public void NextPage(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = NextPage;
        }
        else if (state == 1)
        {
            NextPage();
        }
        else if (state == 2)
        {
            go.transform.DOScale(1f, 0.2f);
        }
    }
    /// <summary>
    /// Mirror of LastPage from page 0: the container moves up by the offset and ShowLastButton is
    /// invoked by name.
    /// </summary>
    void NextPage()
    {
        if (m_page < 1)
        {
            m_itemTrans.DOMoveY(m_itemTrans.position.y + m_pageOffset, 0.5f);
            Invoke("ShowLastButton", 0.5f);
            m_nextBtn.SetActive(false);
            m_page = 1;
            page.text = "2";
        }
    }
    void ShowNextButton()
    {
        m_nextBtn.SetActive(true);
    }

    void ShowLastButton()
    {
        m_lastBtn.SetActive(true);
    }

    public void Operate(GameObject go, int state)
    {
        // Input reaching an item off the current page is dropped: ID 4 gives 4 / 3 = 1, so it
        // responds only on page 1. Objects without ChapterItemInfo skip this check.
        if (go.GetComponent<ChapterItemInfo>() != null)
        {
            ChapterItemInfo info = go.GetComponent<ChapterItemInfo>();
            if (info.ID / 3 != m_page)
                return;
        }
        if (state == 0)
        {
            Select(go);
            Controller.SingleTap = Play;
        }
        else if (state == 1)
        {
            // State 1 selects and plays at once, except on the item Play last acted on.
            if (m_currentItem == null || m_currentItem != go)
            {
                Select(go);
                Play();
            }
        }
    }

    /// <summary>
    /// Works on m_selectItem, so Select must run first. The page check is repeated because Play can
    /// also run from Controller.SingleTap armed earlier in Operate.
    /// </summary>
    void Play()
    {
        if (m_currentItem != m_selectItem)
        {
            ChapterItemInfo itemInfo = m_selectItem.GetComponent<ChapterItemInfo>();
            if (itemInfo.ID / 3 != m_page)
                return;
            if (itemInfo.chapter.isLocked == false)
            {
                EnterSubLevel(itemInfo.ID);
                SelectManager.instance.PlayUISound("back");
            }
            else
            {
                // A locked chapter raises the prompt with ID + 1 and stores the plain ID for
                // CheckPurchases.
                UnlockChapter(itemInfo.ID + 1);
                chapterToBeUnlocked = itemInfo.ID;
                SelectManager.instance.PlayUISound("error");
            }
            // Recorded for both outcomes, so another tap on the same item does nothing until the
            // selection changes.
            m_currentItem = m_selectItem;
        }
    }

    /// <summary>
    /// Swaps the BG/Actived and BG/Deactived children along with the scale; a repeat on the current
    /// selection does nothing.
    /// </summary>
    void Select(GameObject go)
    {
        if (m_selectItem == null || m_selectItem != go)
        {
            if (m_selectItem != null)
            {
                UnSelect(m_selectItem);
            }
            SelectManager.instance.PlayUISound("select");
            go.transform.DOScale(1.1f, 0.2f);
            Transform background_unselected = go.transform.Find("BG/Deactived");
            Transform background_selected = go.transform.Find("BG/Actived");
            background_unselected.gameObject.SetActive(false);
            background_selected.gameObject.SetActive(true);
            m_selectItem = go;
        }
    }

    void UnSelect(GameObject go)
    {
        go.transform.DOScale(1f, 0.2f);
        Transform background_unselected = go.transform.Find("BG/Deactived");
        Transform background_selected = go.transform.Find("BG/Actived");
        background_unselected.gameObject.SetActive(true);
        background_selected.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears both tracked items, unhighlights every button and sets the Controller callbacks to
    /// DoNothing, so no earlier handler can fire.
    /// </summary>
    public void UnSelectAndOperate()
    {
        if (m_selectItem != null)
        {
            UnSelect(m_selectItem);
            m_selectItem = null;
        }
        if (m_currentItem != null)
        {
            UnSelect(m_currentItem);
            m_currentItem = null;
        }
        LastPage(m_lastBtn, 2);
        NextPage(m_nextBtn, 2);
        Back(m_backBtn, 2);
        QuitUnlock(m_unlockNoBtn, 2);
        QuitPopUp(m_popupOkBtn, 2);
        ViewerPurchases(m_unlockYesBtn, 2);
        UnlockAll(m_unlockAll, 2);
        Shop(m_shopBtn, 2);
        Controller.SingleTap = Controller.DoNothing;
        Controller.Back = Controller.DoNothing;
    }
	public void Back(GameObject go, int state)
	{
		if (state == 0)
		{
			go.transform.Find("Active").gameObject.SetActive(true);
			go.transform.DOScale(1.1f, 0.2f);
			Controller.SingleTap = Back;
		}
		else if (state == 1)
		{
			Back();
		}
		else if (state == 2)
		{
			go.transform.Find("Active").gameObject.SetActive(false);
			go.transform.DOScale(1f, 0.2f);
		}
	}
    /// <summary>
    /// Shows the sublevel window for chapter i and calls its Start directly.
    /// </summary>
    public void EnterSubLevel(int i)
    {
        m_selector.ShowWindow(m_sublevelWindow[i]);
        m_sublevelWindow[i].Start();
    }
    public void Back()
    {
        SelectManager.instance.PlayUISound("back");
        m_selector.ShowWindow(m_mainWindow);
    }
	/// <summary>
	/// Controller back press: runs the base handling, then plays the sound and shows the main
	/// window, like Back.
	/// </summary>
	public override void BackPress()
	{
		base.BackPress();
        SelectManager.instance.PlayUISound("back");
		m_selector.ShowWindow(m_mainWindow);
	}
}
