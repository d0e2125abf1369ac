/*
 * Runs the gaze-driven shop screen. Gazing at an item highlights it, records which of three items
 * to buy, and points Controller.SingleTap at Purchase, which writes the price text and moves the
 * confirmation panel into view. Confirming calls CheckPurchases, which shows a popup when offline
 * or otherwise passes the recorded item to ShopPayment. Panels are shown by moving them to a fixed
 * position and hidden by moving them to 9999. Button handlers take a state: 0 highlights and arms
 * the tap, 1 acts at once, and 2 removes the highlight.
 */
using Assets.Scripts;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShopWindow : BaseWindow
{
	public GameObject[] m_items;
	public Transform m_itemTrans;
	public GameObject m_selectItem;
	public GameObject m_currentItem;
	public GameObject m_backBtn;
	public GameObject buyYes;	
	public GameObject buyNo;
	public GameObject popUp;

	public SelectManager m_selector;
	public ChapterWindow m_chapterWindow;
	public Transform unlockPanel;
	public Transform popupPanel;
	public Text g_stars;
	public Text popupText;

	/// <summary>
	/// Item number 1 to 3 set by Operate_1 to Operate_3; Purchase subtracts one to index itemName.
	/// </summary>
	int itemToBeBought;
	string[] itemName = {"extra 50 points(x3)", "3 extra base balls(x3)"
	, "3 extra bomb balls(x3)"};

	/// <summary>
	/// Hides both panels, clears the purchasing flag and turns off the wait object, so the shop
	/// opens with no purchase pending.
	/// </summary>
	public void Init()
	{
		unlockPanel.localPosition = new Vector3(9999, 9999, 9999);
		popupPanel.localPosition = new Vector3(9999, 9999, 9999);

		ShopPayment.m_Instance.isPurchasing = false;

		GameObjectExtension._SetActiveRecursively(ShopPayment.m_Instance.wait, false);

	}

	public void Operate_1(GameObject go, int state)
	{
		Select (go);
	

		itemToBeBought = 1;
		Controller.SingleTap = Purchase;


	}
	public void Operate_2(GameObject go, int state)
	{

		Select (go);
		itemToBeBought = 2;
		Controller.SingleTap = Purchase;
	}
	public void Operate_3(GameObject go, int state)
	{	
		Select (go);
		itemToBeBought = 3;
		Controller.SingleTap = Purchase;
	}
	public void Operate(GameObject go, int state)
	{

		Select (go);
		Controller.SingleTap = Purchase;
	}
	/// <summary>
	/// item counts from 1: item 2 shows itemName[1]. The isPurchasing flag set here stays true
	/// until QuitPurchase or PopUpOut clears it.
	/// </summary>
	public void Purchase(int item)
	{
		SelectManager.instance.PlayUISound ("back");
		ShopPayment.m_Instance.isPurchasing = true;
		ShopPayment.m_Instance.unlockText.text = "Pay $0.99 to buy "
	 	+ itemName[item - 1] + "?";
		unlockPanel.localPosition = new Vector3(0f, 47f, -23f);
	}

	void Purchase()
	{
	Purchase(itemToBeBought);
	}

	/// <summary>
	/// State 0 points the next single tap at CheckPurchases; state 1 runs it at once.
	/// </summary>
	public void ViewerPurchases(GameObject go, int state)
	{
		if (state == 0) 
		{
			go.transform.Find ("Active").gameObject.SetActive(true);
			go.transform.DOScale (1.1f, 0.2f);
			Controller.SingleTap = CheckPurchases;
		}
		if (state == 1)
		{
			CheckPurchases();
		}
		if (state == 2) 
		{
			go.transform.Find ("Active").gameObject.SetActive(false);
			go.transform.DOScale (1f, 0.2f);
		}
	}

	void CheckPurchases()
	{
		SelectManager.instance.PlayUISound ("back");
		ShopPayment.m_Instance.isPurchasing = true;

		// When offline, the confirmation panel is swapped for the popup with a message, and
		// isPurchasing stays true until the popup is dismissed.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			unlockPanel.localPosition = new Vector3(9999, 9999, 9999);
			popupPanel.localPosition = new Vector3(0f, 47f, -23f);
			popupText.text = "Network is unavailable";
		}

		else
		{
			ShopPayment.m_Instance.BuyItem(itemToBeBought);
		}
	}

	void PopUpOut()
	{
		ShopPayment.m_Instance.isPurchasing = false;
		popupPanel.localPosition = new Vector3(9999, 9999, 9999);
	}

	public void QuitPopUp(GameObject go, int state)
	{
		if (state == 0) 
		{
			go.transform.Find ("Active").gameObject.SetActive(true);
			go.transform.DOScale (1.1f, 0.2f);
			Controller.SingleTap = PopUpOut;
		}

		if (state == 1)
		{
			PopUpOut();
		}



		if (state == 2) 
		{
			go.transform.Find ("Active").gameObject.SetActive(false);
			go.transform.DOScale (1f, 0.2f);
		}

	}

	/// <summary>
	/// Gazing at the item that is already selected does nothing, so the per-frame calls from
	/// SelectManager neither replay the sound nor restart the tween.
	/// </summary>
	void Select(GameObject go)
	{
		if (m_selectItem == null || m_selectItem != go) 
		{
			if (m_selectItem != null) 
			{
				UnSelect(m_selectItem);
			}
			go.transform.DOScale (1.1f, 0.2f);
			
			SelectManager.instance.PlayUISound("select");
			m_selectItem = go;
		}
	}
	void UnSelect(GameObject go)
	{
		go.transform.DOScale (1f, 0.2f);
	}
	/// <summary>
	/// Called while the gaze is on the background: drops both selections, resets every button's
	/// highlight with state 2 and points both Controller actions at DoNothing.
	/// </summary>
	public void UnSelectAndOperate()
	{
		if (m_selectItem != null) 
		{
			UnSelect (m_selectItem);
			m_selectItem = null;
		}

		if (m_currentItem != null) 
		{
			UnSelect (m_currentItem);
			m_currentItem = null;
		}

		Back (m_backBtn, 2);

		QuitPurchase(buyNo, 2);
		QuitPopUp(popUp, 2);
		ViewerPurchases(buyYes, 2);

		Controller.SingleTap = Controller.DoNothing;
		Controller.Back = Controller.DoNothing;

	}

	public void Back(GameObject go, int state)
	{
		if (state == 0) 
		{
			go.transform.DOScale (1.1f, 0.2f);
			Controller.SingleTap = Back;
		}
		if (state == 1) 
		{
			Back();
		}
		if (state == 2) 
		{
			go.transform.DOScale (1f, 0.2f);
		}
	}


	/// <summary>
	/// Reloads saved data before returning to the chapter window, then initialises that window
	/// after it is shown.
	/// </summary>
	public void Back()
	{
		SelectManager.instance.PlayUISound ("back");
		GameData_mc.GetAllData ();

        SelectManager.instance.ShowWindow(SelectManager.instance.m_chapterWindow);
        SelectManager.instance.m_chapterWindow.Init();
    }
	void QuitPurchase()
	{
		SelectManager.instance.PlayUISound ("back");
		ShopPayment.m_Instance.isPurchasing = false;
		unlockPanel.localPosition = new Vector3(9999, 9999, 9999);
	}

	public void QuitPurchase(GameObject go, int state)
	{
		if (state == 0) 
		{
			go.transform.Find ("Active").gameObject.SetActive(true);
			go.transform.DOScale (1.1f, 0.2f);
			Controller.SingleTap = QuitPurchase;
		}
		if (state == 1) 
		{
			QuitPurchase();
		}

		if (state == 2) {
			
			go.transform.Find ("Active").gameObject.SetActive(false);
			go.transform.DOScale (1f, 0.2f);
		}
	}


}
