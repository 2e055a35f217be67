/*
 * Registers itself as the purchase delegate in Awake and reacts only to a completed purchase of
 * the first listed product, enabling premium and closing the menu's buy popup; the other callbacks
 * do nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

class MyPurchaseDelegate : MonoBehaviour, IPurchaseDelegate {
    void Awake()
    {
        VoodooSauce.RegisterPurchaseDelegate(this);
    }
    #region IPurchaseDelegate implementation

    public void OnInitializeSuccess()
    {
    }

    public void OnInitializeFailure(InitializationFailureReason reason)
    {
    }

    public void OnPurchaseComplete(string productId)
    {
        if (productId == Custom_IDN.NonConsumableProductIDs_Google[0])
        {
            VoodooSauce.EnablePremium();

            Menu.instance.BuyPopupObj.SetActive(false);
        }
    }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {
    }

    #endregion
}
