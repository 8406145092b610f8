/*
 * Buys and restores the single product id held in PRO through UM_InAppPurchaseManager.Client and
 * reports results to poserMainManager.instance. Awake publishes the instance and subscribes the
 * purchase-finished and connection handlers. Start then adds a one-shot connection handler and
 * calls Connect, so every handler is in place before a connection result can arrive. PurchasePro
 * starts a purchase directly, and RestorePro starts one when the product is not owned. A
 * successful purchase reaches SuccessPurchase from the purchase-finished callback.
 */
using UnityEngine;

public class PoserBillingManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so if several of these components exist, the last one to wake
    /// becomes the instance.
    /// </summary>
    public static PoserBillingManager instance = null;
    private string PRO = "EasyPoserPro";

    // Use this for initialization
    void Awake()
    {
        instance = this;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
    }

    void Start()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PurchasePro()
    {
        UM_InAppPurchaseManager.Client.Purchase(PRO);
    }

    public void RestorePro()
    {
        // A restore is requested only on iOS, but the ownership check below runs on every
        // platform, right after that request in the same call.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UM_InAppPurchaseManager.Client.RestorePurchases();
        }

        // When PRO is owned, a pair of strings from poserMainManager is shown and SuccessPurchase
        // is called; otherwise a new purchase of PRO is started.
        if (UM_InAppPurchaseManager.Client.IsProductPurchased(PRO))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidMessage.Create(poserMainManager.instance.GetXmlString(23), poserMainManager.instance.GetXmlString(24));
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IOSMessage.Create(poserMainManager.instance.GetXmlString(23), poserMainManager.instance.GetXmlString(24));
            }
            poserMainManager.instance.SuccessPurchase();
        }
        else
        {
            UM_InAppPurchaseManager.Client.Purchase(PRO);
        }
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        if (result.isSuccess)
        {
            poserMainManager.instance.SuccessPurchase();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidMessage.Create(poserMainManager.instance.GetXmlString(25), poserMainManager.instance.GetXmlString(26));
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IOSMessage.Create(poserMainManager.instance.GetXmlString(25), poserMainManager.instance.GetXmlString(26));
            }
        }
        else
        {
            // Any platform that is not Android takes the IOSMessage path here, while in the
            // success branch platforms other than Android and iOS show no message.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidMessage.Create(poserMainManager.instance.GetXmlString(27), poserMainManager.instance.GetXmlString(28));
            }
            else
            {
                IOSMessage.Create(poserMainManager.instance.GetXmlString(27), poserMainManager.instance.GetXmlString(28));
            }
        }
    }


    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // Unsubscribes itself, so it handles only the first connection result after Start.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
    }

    void OnConnectFinished(UM_BillingConnectionResult result)
    {
    }


}
