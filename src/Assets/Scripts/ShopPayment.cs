/*
 * Runs the in-game purchase flow for three consumable items, and each purchase adds 3 to a saved
 * count. Purchase shows a confirm panel. BuyItem shows the wait indicator and launches checkout
 * through csIAP. The checkout callback consumes the bought SKU, and the consume callback credits
 * currentItem, saves the count to PlayerPrefs and shows a result popup. Counts live in
 * itemQuantity and in the keys itemQuantity_1 to itemQuantity_3, which match skus and itemName by
 * index plus one. The csIAP callbacks are attached only while this component is enabled.
 */
using UnityEngine;
using Oculus.Platform;
using Oculus.Platform.Models;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Assets.Scripts
{
	public class ShopPayment:MonoBehaviour
	{
		public static ShopPayment m_Instance;
		public static int m_Gold;
	    /// <summary>
	    /// The order of these SKUs matches itemName and the itemQuantity_N keys, so item number N
	    /// uses index N - 1 in each array.
	    /// </summary>
	    private string[] skus = new[] {"com.Cyvolin.HeadMaster8", "com.Cyvolin.HeadMaster6",
	        "com.Cyvolin.HeadMaster7"};

        private string[] itemName = new[]
	    {
	        "extra 50 points(x3)", "3 extra base balls(x3)", "3 extra bomb balls(x3)"
	    };
		public Transform unlockPanel;
	    public  Transform popupPanel;
	    public Text popupText;
	    public Text unlockText;
	    public Text debug;
		private int currentItem = 0;
	    public int[] itemQuantity = new int[3];
		public bool isPurchasing;
	    public GameObject wait;

		void Start()
		{
		    isPurchasing = false;
            wait._SetActiveRecursively(false);
            // Loads the saved counts. A key that was never saved reads as 0 with
            // PlayerPrefs.GetInt.
            itemQuantity[0] = PlayerPrefs.GetInt("itemQuantity_1");
		    itemQuantity[1] = PlayerPrefs.GetInt("itemQuantity_2");
		    itemQuantity[2] = PlayerPrefs.GetInt("itemQuantity_3");
		}

		/// <summary>
		/// This and the next two handlers forward to the shop window when it is the current window,
		/// and to BoostPanel otherwise.
		/// </summary>
		public void QuitPurchase(GameObject go, int state)
		{
			if (SelectManager.instance.m_currentWindow == SelectManager.instance.m_shopWindow) {
				SelectManager.instance.m_shopWindow.QuitPurchase (go, state);
			} else {
				BoostPanel.m_Instance.QuitPurchase (go, state);
			}
		}

		public void ViewerPurchases(GameObject go, int state)
		{
			if (SelectManager.instance.m_currentWindow == SelectManager.instance.m_shopWindow) {
				SelectManager.instance.m_shopWindow.ViewerPurchases (go, state);
			} else {
				BoostPanel.m_Instance.ViewerPurchases (go, state);
			}
		}

		public void QuitPopUp(GameObject go, int state)
		{
			if (SelectManager.instance.m_currentWindow == SelectManager.instance.m_shopWindow) {
				SelectManager.instance.m_shopWindow.QuitPopUp (go, state);
			} else {
				BoostPanel.m_Instance.QuitPopUp (go, state);
			}
		}
	    /// <summary>
	    /// Counts consume retries. Only a successful consume resets it to 0.
	    /// </summary>
	    private int tempRequest;
	    private void ConsumePurchaseCallback(RequestState arg1, string sku, string error)
	    {
	        if (arg1 == RequestState.Success){
                isPurchasing = true;
                wait._SetActiveRecursively(false);
	            tempRequest = 0;
	            // Re-reads the saved counts first, so credits written by the viewer-purchase
	            // callback are kept.
	            itemQuantity[0] = PlayerPrefs.GetInt("itemQuantity_1");
	            itemQuantity[1] = PlayerPrefs.GetInt("itemQuantity_2");
	            itemQuantity[2] = PlayerPrefs.GetInt("itemQuantity_3");

	            // Relies on currentItem having been set to 1–3 by BuyItem. For example, item 2
	            // with a saved count of 4 stores 7 under itemQuantity_2.
	            itemQuantity[currentItem - 1] += 3;

	            PlayerPrefs.SetInt("itemQuantity_" + currentItem, itemQuantity[currentItem - 1]);
                // A panel is hidden by moving it far off screen. The popup is placed where the
                // confirm panel was.
                unlockPanel.localPosition = new Vector3(9999.0f, 9999.0f, 9999.0f);
                popupPanel.localPosition = new Vector3(0.0f, 47.0f, -23f);
	            popupText.text = itemName[currentItem - 1] + " bought";
                // If a boost is being chosen, the boost panel is brought back in after the
                // purchase.
                if (BoostPanel.m_Instance.isSelectingBoost)
	            {
		            BoostPanel.m_Instance.PanelIn ();
	            }
	        }
	        else if(tempRequest < 3)
	        {
                tempRequest++;
	            csIAP.m_Instance.ConsumePurchase(sku);
	        }
	        else
	        {
                isPurchasing = true;
                wait._SetActiveRecursively(false);
	            unlockPanel.localPosition = new Vector3(9999.0f, 9999.0f, 9999.0f);
	            popupPanel.localPosition = new Vector3(0.0f, 47.0f, -23f);
	            popupText.text = "Purchase failed. If couldn't receive item, try to check network and restart.";
	        }
	    }
        /// <summary>
        /// Shows the confirmation text and panel only. The store is not contacted until BuyItem is
        /// called.
        /// </summary>
        public void Purchase(int item) 
        {
            SelectManager.instance.PlayUISound("back");
	        isPurchasing = true;
	        unlockText.text = "Pay $0.99 to buy " + itemName[item - 1] + "?";
            unlockPanel.localPosition = new Vector3(0.0f, 47.0f, -23f);
        }
		private void GetProductsBySKUCallback(RequestState arg1, List<Product> arg2, string error)
        {
        }
		/// <summary>
		/// Adds 3 for each returned purchase of one of the three SKUs and saves it at once. Any
		/// other SKU is ignored.
		/// </summary>
		private void GetViewerPurchasesCallback(RequestState arg1, List<Purchase> arg2, string error)
		{
			if (arg1 == RequestState.Success) {
			    if (arg2.Count != 0)
			    {
			        for (int i = 0; i < arg2.Count; i++)
			        {
			            switch (arg2[i].Sku)
			            {
			                case "com.Cyvolin.HeadMaster8":
			                    itemQuantity[0] = PlayerPrefs.GetInt("itemQuantity_1");
			                    itemQuantity[0] += 3;
			                    PlayerPrefs.SetInt("itemQuantity_1",itemQuantity[0]);
			                    break;
			                case "com.Cyvolin.HeadMaster6":
			                    itemQuantity[1] = PlayerPrefs.GetInt("itemQuantity_2");
			                    itemQuantity[1] += 3;
			                    PlayerPrefs.SetInt("itemQuantity_2",itemQuantity[1]);
			                    break;
			                case "com.Cyvolin.HeadMaster7":
			                    itemQuantity[2] = PlayerPrefs.GetInt("itemQuantity_3");
			                    itemQuantity[2] += 3;
			                    PlayerPrefs.SetInt("itemQuantity_3",itemQuantity[2]);
			                    break;
			            }
			        }
			    }
			}
		}

	    /// <summary>
	    /// Callbacks are attached here and removed in OnDisable, so a disabled shop receives no
	    /// csIAP results.
	    /// </summary>
	    private void OnEnable()
	    {
            csIAP.ConsumePurchaseCallback += ConsumePurchaseCallback;
            csIAP.LaunchCheckoutFlowCallback += LaunchCheckoutFlowCallback;
            csIAP.GetViewerPurchasesCallback += GetViewerPurchasesCallback;
	    }

	    private void OnDisable()
	    {
            csIAP.ConsumePurchaseCallback -= ConsumePurchaseCallback;
            csIAP.LaunchCheckoutFlowCallback -= LaunchCheckoutFlowCallback;
            csIAP.GetViewerPurchasesCallback -= GetViewerPurchasesCallback;
        }

	    private void LaunchCheckoutFlowCallback(RequestState arg1, Purchase arg2, string arg3)
	    {
	        // Only this bridge's own checkout: BuyItem shows wait until the result comes.
	        if (!wait.activeSelf) return;
	        if (arg1 == RequestState.Success)
	        {
                // Checkout success only consumes the SKU. The items are credited in
                // ConsumePurchaseCallback.
                csIAP.m_Instance.ConsumePurchase(arg2.Sku);
	        }
	        else
	        {
                isPurchasing = false;
                wait._SetActiveRecursively(false);
	            unlockPanel.localPosition = new Vector3(9999.0f, 9999.0f, 9999.0f);
	            popupPanel.localPosition = new Vector3(0.0f, 47.0f, -23f);
	            popupText.text = "Purchase failed. If couldn't receive item, try to check network and restart.";
	        }
	    }

		/// <summary>
		/// Keeps the first instance. Later instances leave m_Instance unchanged.
		/// </summary>
		void Awake()
		{
			#region Singleton Details
			if (m_Instance == null)
			{
				m_Instance = this ;
			}
			#endregion
		}
        public void ViewerPurchases()
		{
			csIAP.m_Instance.GetViewerPurchases();
		}
        /// <summary>
        /// The wait indicator is shown before checkout because LaunchCheckoutFlowCallback ignores
        /// results while it is hidden. currentItem tells the consume callback which count to raise.
        /// </summary>
        public void BuyItem(int item)
        {
	        wait._SetActiveRecursively(true);
	        csIAP.m_Instance.LaunchCheckoutFlow(skus[item - 1]);
            currentItem = item;
        }
	}
}
