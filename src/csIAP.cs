/*
 * Wraps three Oculus Platform IAP requests behind static events. Awake records the component as
 * m_Instance and initializes the platform core, which has to happen before any request. Update
 * runs Request.RunCallbacks each frame, and that is what delivers the OnComplete handlers, so
 * replies arrive only while a csIAP is live in a scene. Every subscriber to an event hears every
 * reply, whichever caller started the request.
 */
using System.Collections.Generic;
using Oculus.Platform;
using Oculus.Platform.Models;
using UnityEngine;

public enum RequestState
{
    Success,
    Failed
}

/// <summary>
/// The game's bridge to the headset store: each call asks Oculus.Platform.IAP and raises the
/// matching event with RequestState.Success and the result, or Failed and the error text.
/// </summary>
public class csIAP : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so the latest csIAP to wake is the one kept; both Splash and
    /// MainMenu_garnodex build one.
    /// </summary>
    public static csIAP m_Instance;

    public static event System.Action<RequestState, Purchase, string> LaunchCheckoutFlowCallback;
    public static event System.Action<RequestState, string, string> ConsumePurchaseCallback;
    public static event System.Action<RequestState, List<Purchase>, string> GetViewerPurchasesCallback;

    void Awake()
    {
        m_Instance = this;
        Core.Initialize();
    }

    void Update()
    {
        Request.RunCallbacks();
    }

    public void LaunchCheckoutFlow(string sku)
    {
        IAP.LaunchCheckoutFlow(sku).OnComplete(message =>
        {
            // If nothing is subscribed when the reply comes, the result is dropped, not queued.
            if (LaunchCheckoutFlowCallback == null) return;
            if (message.IsError) LaunchCheckoutFlowCallback(RequestState.Failed, null, message.GetError().Message);
            else LaunchCheckoutFlowCallback(RequestState.Success, message.Data, null);
        });
    }

    public void ConsumePurchase(string sku)
    {
        IAP.ConsumePurchase(sku).OnComplete(message =>
        {
            if (ConsumePurchaseCallback == null) return;
            // The sku passed in is echoed back on both outcomes; the reply's data is not read.
            if (message.IsError) ConsumePurchaseCallback(RequestState.Failed, sku, message.GetError().Message);
            else ConsumePurchaseCallback(RequestState.Success, sku, null);
        });
    }

    public void GetViewerPurchases()
    {
        IAP.GetViewerPurchases().OnComplete(message =>
        {
            if (GetViewerPurchasesCallback == null) return;
            if (message.IsError) GetViewerPurchasesCallback(RequestState.Failed, null, message.GetError().Message);
            else GetViewerPurchasesCallback(RequestState.Success, message.Data, null);
        });
    }
}
