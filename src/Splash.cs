/*
 * Shows the startup logo and delivers past purchases. Start asks csIAP for the viewer's purchases,
 * and the callback sets level-unlock keys for unlock SKUs and consumes the three consumable SKUs.
 * Each successful consume adds 3 to the matching itemQuantity key, and failed consumes are
 * retried. One second after Start the logo fades in and out over 4 seconds, and the main menu
 * scene is loaded once the timer passes 5 seconds.
 */
using Assets.Scripts;
using Oculus.Platform;
using Oculus.Platform.Models;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Splash : MonoBehaviour
{
    public Image logo;
    public float timer;
    

    void Start()
    {
		csIAP.m_Instance.GetViewerPurchases();
        logo.canvasRenderer.SetAlpha(0);
        timer = 0.0f;
        isStarted = false;
        // Invoke delays the start of the fade timer by one second. Until then, Update returns
        // early.
        Invoke("StartCover", 1f);
    }

    private void OnEnable()
    {
        csIAP.GetViewerPurchasesCallback += GetViewerPurchasesCallback;
        csIAP.ConsumePurchaseCallback += ConsumePurchaseCallback;
    }

    private void OnDisable()
    {
        csIAP.GetViewerPurchasesCallback -= GetViewerPurchasesCallback;
        csIAP.ConsumePurchaseCallback -= ConsumePurchaseCallback;
    }

    /// <summary>
    /// One retry count is shared by all SKUs and is reset only by a successful consume.
    /// </summary>
    private int tempRequest;
    private void ConsumePurchaseCallback(RequestState arg1, string sku, string arg2)
    {
        if (arg1 == RequestState.Success)
        {
            tempRequest = 0;
            int currentItemQuantity = 0;
            // Each consumable SKU adds 3 to its own saved count, and any other SKU changes
            // nothing. For example, a saved itemQuantity_2 of 4 becomes 7.
            switch (sku)
            {
                case "com.Cyvolin.HeadMaster8":
                    currentItemQuantity = PlayerPrefs.GetInt("itemQuantity_1");
                    currentItemQuantity += 3;
                    PlayerPrefs.SetInt("itemQuantity_1", currentItemQuantity);
                    break;
                case "com.Cyvolin.HeadMaster6":
                    currentItemQuantity = PlayerPrefs.GetInt("itemQuantity_2");
                    currentItemQuantity += 3;
                    PlayerPrefs.SetInt("itemQuantity_2", currentItemQuantity);
                    break;
                case "com.Cyvolin.HeadMaster7":
                    currentItemQuantity = PlayerPrefs.GetInt("itemQuantity_3");
                    currentItemQuantity += 3;
                    PlayerPrefs.SetInt("itemQuantity_3", currentItemQuantity);
                    break;
            }
        }
        else if (tempRequest < 3)
        {
            tempRequest++;
            csIAP.m_Instance.ConsumePurchase(sku);
        }
    }
    private void GetViewerPurchasesCallback(RequestState arg1, List<Purchase> arg2, string arg3)
    {
        if (arg1 == RequestState.Success)
        {
            if (arg2.Count != 0)
            {
                for (int i = 0; i < arg2.Count; i++)
                {
                    switch (arg2[i].Sku)
                    {
                        // The first four SKUs each set one level key, and the fifth sets levels 2
                        // to 5 together. These only set flags and are not consumed.
                        case "com.Cyvolin.HeadMaster1":
                            PlayerPrefs.SetInt("levelUnlocked_2", 1);
                            break;
                        case "com.Cyvolin.HeadMaster2":
                            PlayerPrefs.SetInt("levelUnlocked_3", 1);
                            break;
                        case "com.Cyvolin.HeadMaster3":
                            PlayerPrefs.SetInt("levelUnlocked_4", 1);
                            break;
                        case "com.Cyvolin.HeadMaster4":
                            PlayerPrefs.SetInt("levelUnlocked_5", 1);
                            break;
                        case "com.Cyvolin.HeadMaster5":
                            PlayerPrefs.SetInt("levelUnlocked_2", 1);
                            PlayerPrefs.SetInt("levelUnlocked_3", 1);
                            PlayerPrefs.SetInt("levelUnlocked_4", 1);
                            PlayerPrefs.SetInt("levelUnlocked_5", 1);
                            break;
                        case "com.Cyvolin.HeadMaster8":
                            // Consumables are only consumed here. They are credited in
                            // ConsumePurchaseCallback when the consume succeeds.
                            csIAP.m_Instance.ConsumePurchase("com.Cyvolin.HeadMaster8");

                            break;
                        case "com.Cyvolin.HeadMaster6":
                            csIAP.m_Instance.ConsumePurchase("com.Cyvolin.HeadMaster6");
                            break;
                        case "com.Cyvolin.HeadMaster7":
                            csIAP.m_Instance.ConsumePurchase("com.Cyvolin.HeadMaster7");
                            break;
                    }
                }
                // This flag is set whenever the returned list is non-empty, whatever SKUs it
                // holds.
                csGameSettings.itemsNotDelivered = true;
            }


        }
    }

    private void StartCover()
    {
        isStarted = true;
    }

    private bool isStarted;

	void Update()
	{
        if(!isStarted)
            return;
        timer += Time.deltaTime;
	    // The logo fades in over the first 2 s and out over the next 2 s. For example, timer 1
	    // gives alpha 0.5 and timer 3 gives 0.5 again. From 4 s to 5 s the alpha stays where the
	    // last frame left it.
	    if (timer < 4)
	    {
	        if (timer < 2)
	        {
	            logo.canvasRenderer.SetAlpha(timer / 2);
	        }
	        else
	        {
		        logo.canvasRenderer.SetAlpha((4-timer) / 2);
	        }
	    }
		// Clearing isStarted after loading stops Update from calling LoadLevel again.
		if (timer > 5 && isStarted)
        {
			Application.LoadLevel("MainMenu_garnodex");
            isStarted = false;
        }
	}
}
