/*
 * Unlocks game chapters through Oculus Platform purchases made via csIAP, whose static callbacks
 * stay attached while this component is enabled. UnlockChapter shows the wait object and starts
 * checkout for one of five SKUs. The checkout callback then either writes levelUnlocked_ keys to
 * PlayerPrefs and reloads the chapter window, or shows a failure popup. The purchase-history
 * callback maps owned SKUs to the same keys, so past purchases unlock again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Oculus.Platform;
using Oculus.Platform.Models;

public class Payment : MonoBehaviour {

	public static Payment m_Instance;

	public static int m_Gold;
	public Transform unlockPanel;
	public Transform popupPanel;
	public Text popupText;
	public Text debug;

	/// <summary>
	/// Indexes 0 to 3 each map to one chapter, and index 4 maps to all chapters.
	/// </summary>
	private string[] skus = new string[5]{"com.Cyvolin.HeadMaster1","com.Cyvolin.HeadMaster2", "com.Cyvolin.HeadMaster3", "com.Cyvolin.HeadMaster4", "com.Cyvolin.HeadMaster5"};

	/// <summary>
	/// 1-Shift 2-Balloon 3-the Big One 4-Assist 5-all chapters
	/// </summary>
	private int currentChapter;
	private string[] chapters = new string[4] { "Shift", "Balloon", "the Big One", "Assist"};

	public bool isPurchasing;
	public GameObject wait;
	
	// Use this for initialization
	void Start () 
	{
	
		isPurchasing = false;
		GameObjectExtension._SetActiveRecursively(wait, false);

		// When this flag is set, game data is reloaded and the chapter window is shown at startup.
		if(csGameSettings.itemsNotDelivered)
		{
			GameData_mc.GetAllData();
			SelectManager.instance.ShowWindow(SelectManager.instance.m_chapterWindow);
			SelectManager.instance.m_chapterWindow.Init();
		}
	}

	static Dictionary<string, int> eg;

	void LaunchCheckoutFlowCallback(RequestState uRC, Oculus.Platform.Models.Purchase purchase, string error)
	{
		// Only this bridge's own checkout: UnlockChapter shows wait until the result comes.
		if (!wait.activeSelf) return;
		isPurchasing = true;
		GameObjectExtension._SetActiveRecursively(wait, false);
		if (uRC == RequestState.Success) 
		{
			// currentChapter 1 to 4 unlocks levelUnlocked_2 to levelUnlocked_5, and any other
			// value unlocks all four. Example: UnlockChapter(2) gives currentChapter 3, which
			// unlocks levelUnlocked_4 and shows chapters[2], the Big One.
			if(currentChapter == 1 || currentChapter == 2 || currentChapter == 3 || currentChapter == 4)
				PlayerPrefs.SetInt("levelUnlocked_"+(currentChapter+1).ToString(),1);
			else
			{
				PlayerPrefs.SetInt("levelUnlocked_2",1);
				PlayerPrefs.SetInt("levelUnlocked_3",1);
				PlayerPrefs.SetInt("levelUnlocked_4",1);
				PlayerPrefs.SetInt("levelUnlocked_5",1);
			}
			GameData_mc.GetAllData();
			SelectManager.instance.ShowWindow(SelectManager.instance.m_chapterWindow);
			SelectManager.instance.m_chapterWindow.Init();

			popupPanel.localPosition = new Vector3(0f, 47f, -23f);

			if(currentChapter == 1 || currentChapter == 2 || currentChapter == 3 || currentChapter == 4)
				popupText.text = "Chapter "+chapters[currentChapter-1]+" unlocked";
			else
				popupText.text = "All chapters unlocked";
		}
		else
		{
			// The unlock panel is moved far off screen to hide it, and the popup is moved into
			// view.
			unlockPanel.localPosition = new Vector3(9999f, 9999f, 9999f);
			popupPanel.localPosition = new Vector3(0f, 47f, -23f);
			popupText.text = "Purchase failed. If couldn't receive item, try to check network and restart.";
		}
	}

	void GetViewerPurchasesCallback(RequestState uRC, List<Oculus.Platform.Models.Purchase> purchases, string error)
	{
		if (uRC == RequestState.Success)
		{
			if(purchases.Count > 0)
			{
				for(int i = 0; i < purchases.Count; i++)
				{
					switch(purchases[i].Sku)
					{
					case "com.Cyvolin.HeadMaster1":
						PlayerPrefs.SetInt("levelUnlocked_2",1);
						break;
					case "com.Cyvolin.HeadMaster2":
						PlayerPrefs.SetInt("levelUnlocked_3",1);
						break;
					case "com.Cyvolin.HeadMaster3":
						PlayerPrefs.SetInt("levelUnlocked_4",1);
						break;
					case "com.Cyvolin.HeadMaster4":
						PlayerPrefs.SetInt("levelUnlocked_5",1);
						break;
					case "com.Cyvolin.HeadMaster5":
						PlayerPrefs.SetInt("levelUnlocked_2",1);
						PlayerPrefs.SetInt("levelUnlocked_3",1);
						PlayerPrefs.SetInt("levelUnlocked_4",1);
						PlayerPrefs.SetInt("levelUnlocked_5",1);
						break;
					}
					// The data reload and window refresh run once per purchase in the list,
					// including SKUs that none of the cases match.
					GameData_mc.GetAllData();
					SelectManager.instance.ShowWindow(SelectManager.instance.m_chapterWindow);
					SelectManager.instance.m_chapterWindow.Init();
				}
			}
		}
	}

	void OnEnable()
	{
		// The callbacks are static events, so they must be removed in OnDisable or a disabled
		// component would still receive them.
		csIAP.LaunchCheckoutFlowCallback += LaunchCheckoutFlowCallback;
		csIAP.GetViewerPurchasesCallback += GetViewerPurchasesCallback;
	}

	void OnDisable()
	{
		csIAP.LaunchCheckoutFlowCallback -= LaunchCheckoutFlowCallback;
		csIAP.GetViewerPurchasesCallback -= GetViewerPurchasesCallback;
	}

	void Awake()
	{
		// Only the first instance is kept as m_Instance.
		if (m_Instance == null)
		{
			m_Instance = this;
		}
	}

	public void ViewerPurchases()
	{
		csIAP.m_Instance.GetViewerPurchases();
	}

	public void UnlockChapter(int chapter)
	{
		GameObjectExtension._SetActiveRecursively(wait, true);	
		csIAP.m_Instance.LaunchCheckoutFlow(skus[chapter]);
		// currentChapter is one more than the SKU index, matching the ranges the checkout callback
		// checks.
		currentChapter = chapter+1;
	}

	public void UnlockAllChapters()
	{
	}


}
