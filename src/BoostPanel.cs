/*
 * Runs the boost selection screen shown before a level. PanelIn shows the panel by moving it to
 * the origin and moving SelectManager's current window far out of view. It also zeroes three boost
 * keys in PlayerPrefs, reloads owned quantities and resets each BoostItem. Every button follows
 * one protocol: state 0 highlights and arms Controller.SingleTap, 1 runs the action and 2 clears
 * the highlight. Tapping a boost toggles it or, when empty, hands its id to ShopPayment, and
 * StartGame hides all windows and starts SelectManager's fade into the saved level.
 */
using Assets.Scripts;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SmartLocalization;

public class BoostPanel : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; later instances leave it unchanged.
    /// </summary>
    public static BoostPanel m_Instance;

    public Transform thisT;

    public BoostItem[] items;

    public GameObject m_backBtn;

    public GameObject boost_1Btn;
    public GameObject boost_2Btn;
    public GameObject boost_3Btn;

    public GameObject m_playBtn;

    public GameObject m_okBtn, m_yesBtn, m_noBtn;

    /// <summary>
    /// Item last focused through SelectItem; SelectItem() reads it without a null check, so a state
    /// 1 call must assign it first, as SelectItem(go, 1) does.
    /// </summary>
    BoostItem selectedItem;

    public bool isSelectingBoost;

    /// <summary>
    /// Owned counts for the three boosts, loaded by PanelIn from itemQuantity_1, _2 and _3, and set
    /// to 0 when a key is missing.
    /// </summary>
    public int[] itemQuantity = new int[3];

    public Transform unlockPanel;
    public Transform popupPanel;
    public Text popupText;

    /// <summary>
    /// Id of the boost awaiting payment; set when an empty item is tapped or by Purchase, and read
    /// by CheckPurchases.
    /// </summary>
    public int itemToBeBought;
    /// <summary>
    /// Read with a 1-based id in Purchase: item 1 uses index 0, item 3 uses index 2.
    /// </summary>
    private string[] itemName = { "extra 50 points(x3)", "3 extra base balls(x3)", "3 extra bomb balls(x3)" };  

	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
        }
    }

    public void PanelIn()
    {
        isSelectingBoost = true;
        ShopPayment.m_Instance.isPurchasing = false;
        ShopPayment.m_Instance.wait._SetActiveRecursively(false);
        // Each opening zeroes the three boost keys before the items are reset, so nothing chosen
        // on an earlier visit stays recorded.
        PlayerPrefs.SetInt("extraScore",0);
        PlayerPrefs.SetInt("extraBall_1",0);
        PlayerPrefs.SetInt("extraBall_2",0);
        if(PlayerPrefs.HasKey("itemQuantity_1"))
            itemQuantity[0] = PlayerPrefs.GetInt("itemQuantity_1");
        else
            itemQuantity[0] = 0;
        if (PlayerPrefs.HasKey("itemQuantity_2"))
            itemQuantity[1] = PlayerPrefs.GetInt("itemQuantity_2");
        else
            itemQuantity[1] = 0;
        if (PlayerPrefs.HasKey("itemQuantity_3"))
            itemQuantity[2] = PlayerPrefs.GetInt("itemQuantity_3");
        else
            itemQuantity[2] = 0;

        // Panels are shown and hidden by position, not SetActive: the origin shows this panel and
        // 99999 on each axis moves the previous window out of view.
        thisT.localPosition = Vector3.zero;
        SelectManager.instance.m_currentWindow.transform.localPosition = new Vector3(99999f, 99999f, 99999f);
        foreach (BoostItem item in items)
        {
            item.Reset();
        }
    }

    /// <summary>
    /// Reverses PanelIn: puts the current window back at the origin, moves this panel and both
    /// dialogs away, clears isPurchasing and hides the ShopPayment wait object.
    /// </summary>
    public void PanelOut()
    {
        isSelectingBoost = false;
        ShopPayment.m_Instance.isPurchasing = false;
        ShopPayment.m_Instance.wait._SetActiveRecursively(false);
        SelectManager.instance.m_currentWindow.transform.localPosition = Vector3.zero;
        thisT.localPosition = new Vector3(99999f, 99999f, 99999f); 
        unlockPanel.localPosition = new Vector3(99999f, 99999f, 99999f);
        popupPanel.localPosition = new Vector3(99999f, 99999f, 99999f);
    }

	/// <summary>
	/// State 0 shows the Active child, scales to 1.1 and points Controller.SingleTap at the action;
	/// 1 runs the action at once; 2 hides Active and restores scale 1; any other value does
	/// nothing.
	/// </summary>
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
	void Back()
	{
        PanelOut();
		SelectManager.instance.PlayUISound("back");
	}

	/// <summary>
	/// Returns every button of this panel to its unhighlighted state and sets both Controller
	/// callbacks to DoNothing, so a later tap or back press cannot run a handler armed earlier.
	/// </summary>
	public void UnSelectAndOperate()
	{
        SelectItem(boost_1Btn, 2);
        SelectItem(boost_2Btn, 2);
        SelectItem(boost_3Btn, 2);
		Back(m_backBtn, 2);
        StartGame(m_playBtn, 2);
        QuitPurchase(m_noBtn, 2);
        QuitPopUp(m_okBtn, 2);
        ViewerPurchases(m_yesBtn, 2);
		Controller.SingleTap = Controller.DoNothing;
		Controller.Back = Controller.DoNothing;
    }

    /// <summary>
    /// Compares against the previous selectedItem, so callers must run it before updating
    /// selectedItem; a repeat on the current item plays no sound and does not rescale.
    /// </summary>
    void Select(GameObject go)
    {
        if (selectedItem == null || selectedItem != go.GetComponent<BoostItem>())
        {
            if (selectedItem != null)
            {
                UnSelect(selectedItem.gameObject);
            }
            SelectManager.instance.PlayUISound("select");
            go.transform.DOScale(1.1f, 0.2f);
        }
    }

    void UnSelect(GameObject go)
    {
        go.transform.DOScale(1f, 0.2f);
    }

    public void SelectItem(GameObject go, int state)
    {
        if (state == 0)
        {
            // Order matters: Select still sees the old selectedItem and shrinks it before the new
            // one is stored.
            Select(go);
            selectedItem = go.GetComponent<BoostItem>();
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = SelectItem;
        }
        else if (state == 1)
        {
            selectedItem = go.GetComponent<BoostItem>();
            SelectItem();
        }
        else if(state == 2)
        {
            go.transform.DOScale(1f, 0.2f);
        }
    }

    void SelectItem()
    {
        // Taps are ignored while the item's timer is below 0.5, e.g. a tap at 0.3 returns with no
        // sound; every handled case below puts the timer back to 0.
        if (selectedItem.timer < 0.5f)
        {
            return;
        }
        SelectManager.instance.PlayUISound("back");

        // none only resets the timer, chosen deselects, normal selects, and empty starts a
        // purchase for this boost.
        switch (selectedItem.m_state)
        {
            case BoostItem.itemState.none:
                selectedItem.timer = 0f;
                break;
            case BoostItem.itemState.chosen:
                selectedItem.timer = 0f;
                selectedItem.Unselect();
                break;
            case BoostItem.itemState.normal:
                selectedItem.timer = 0f;
                selectedItem.Select();
                break;
            case BoostItem.itemState.empty:
                // Kept so that CheckPurchases can later call BuyItem for the same boost.
                itemToBeBought = selectedItem.id;
                ShopPayment.m_Instance.Purchase(selectedItem.id);
                selectedItem.timer = 0f;
                break;
        }
    }

	public void StartGame(GameObject go, int state)
	{
		if (state == 0)
		{
			go.transform.Find("Active").gameObject.SetActive(true);
			go.transform.DOScale(1.1f, 0.2f);
			Controller.SingleTap = StartGame;
		}
		else if (state == 1)
		{
			StartGame();
		}
		else if (state == 2)
		{
			go.transform.Find("Active").gameObject.SetActive(false);
			go.transform.DOScale(1f, 0.2f);
		}
	}
	/// <summary>
	/// A live GameManger_garnodex instance means a level is already running, so a second start is
	/// ignored.
	/// </summary>
	void StartGame()
	{
        if (GameManger_garnodex.m_Instance != null)
            return;
		// Disables the UI camera, copies currentLevelName from PlayerPrefs into SelectManager and
		// starts its fade from timer 0 before hiding all windows.
		GameObject.Find("UICamera").GetComponent<Camera>().enabled = false;
		SelectManager.instance.levelName = PlayerPrefs.GetString("currentLevelName");
		SelectManager.instance.isFading = true;
		SelectManager.instance.fadeTimer = 0f;
		SelectManager.instance.HideAll();
		SelectManager.instance.PlayUISound("back");
	}

    /// <summary>
    /// Closes the unlock dialog and clears isPurchasing.
    /// </summary>
    void QuitPurchase()
    {
        SelectManager.instance.PlayUISound("back");
        ShopPayment.m_Instance.isPurchasing = false;
        unlockPanel.localPosition = new Vector3(9999f,9999f,9999f);
    }

    public void QuitPurchase(GameObject go, int state)
    {
        if (state == 0)
        {
            go.transform.Find("Active").gameObject.SetActive(true);
            go.transform.DOScale(1.1f, 0.2f);
            Controller.SingleTap = QuitPurchase;
        }
        else if (state == 1)
        {
            QuitPurchase();
        }
        else if (state == 2)
        {
            go.transform.Find("Active").gameObject.SetActive(false);
            go.transform.DOScale(1f, 0.2f);
        }
    }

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
    /// Marks a purchase as in progress. With no network it swaps the unlock dialog for the popup
    /// and leaves isPurchasing set until PopUpOut clears it; otherwise it asks ShopPayment to buy
    /// itemToBeBought.
    /// </summary>
    void CheckPurchases()
    {
        SelectManager.instance.PlayUISound("back");
        ShopPayment.m_Instance.isPurchasing = true;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            unlockPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
            popupPanel.localPosition = new Vector3(0f, 47f, -23f);
            popupText.text = "Network is unavailable";
        }
        else
        {
            ShopPayment.m_Instance.BuyItem(itemToBeBought);
        }        
    }

    /// <summary>
    /// Reopens the panel through PanelIn, which reloads quantities and resets the items, then
    /// clears the flag again and moves the popup away.
    /// </summary>
    void PopUpOut()
    {
        m_Instance.PanelIn();
        SelectManager.instance.PlayUISound("back");
        ShopPayment.m_Instance.isPurchasing = false;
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
    /// Sets itemToBeBought, flags the purchase, builds ShopPayment's unlock text from itemName and
    /// moves the unlock dialog into view at (0, 47, -23).
    /// </summary>
    void Purchase(int item)
    {
        itemToBeBought = item;
        ShopPayment.m_Instance.isPurchasing = true;
        ShopPayment.m_Instance.unlockText.text = "Pay $0.99 to buy " + itemName[item - 1] + "?";
        unlockPanel.localPosition = new Vector3(0f, 47f, -23f);
    }
}
