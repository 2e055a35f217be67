// Stand-in for the VoodooSauce ad, analytics, consent and purchase SDK: the services are not rebuilt;
// each call prints what was asked. Settings: REWARDED_VIDEO_READY and GDPR_APPLICABLE (1 or true),
// both off by default. A purchase is never paid: Purchase answers through OnPurchaseFailure.
using System;
using UnityEngine.Purchasing;

public static class VoodooSauce
{
    static IPurchaseDelegate purchaseDelegate;

    static bool Setting(string name)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }

    static void Print(string text)
    {
        Console.WriteLine("VoodooSauce." + text);
    }

    public static void ShowBanner(Action<float> onDisplayed)
    {
        Print("ShowBanner");
        if (onDisplayed != null) onDisplayed(0f);
    }

    public static void ShowInterstitial(Action onComplete)
    {
        Print("ShowInterstitial");
        if (onComplete != null) onComplete();
    }

    public static void ShowCrossPromo(Action onShown, Action onFailed)
    {
        Print("ShowCrossPromo");
    }

    public static void HideCrossPromo()
    {
        Print("HideCrossPromo");
    }

    public static void OnGameStarted()
    {
        Print("OnGameStarted");
    }

    public static void OnGameFinished(bool levelComplete, float score)
    {
        Print("OnGameFinished " + levelComplete + " " + score);
    }

    public static void TrackCustomEvent(string eventName)
    {
        Print("TrackCustomEvent " + eventName);
    }

    public static void RequestGdprApplicability(Action<bool> onAnswer)
    {
        bool applicable = Setting("GDPR_APPLICABLE");
        Print("RequestGdprApplicability " + applicable);
        onAnswer(applicable);
    }

    public static void ShowGDPRSettings(Action onClosed)
    {
        Print("ShowGDPRSettings");
    }

    public static bool IsRewardedVideoAvailable()
    {
        return Setting("REWARDED_VIDEO_READY");
    }

    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        bool watched = IsRewardedVideoAvailable();
        Print("ShowRewardedVideo " + (watched ? "watched" : "not ready"));
        onComplete(watched);
    }

    public static void RegisterPurchaseDelegate(IPurchaseDelegate purchase)
    {
        Print("RegisterPurchaseDelegate");
        purchaseDelegate = purchase;
    }

    public static void Purchase(string productId)
    {
        Print("Purchase " + productId + ": not paid");
        if (purchaseDelegate != null) purchaseDelegate.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
    }

    public static void RestorePurchases()
    {
        Print("RestorePurchases: nothing to restore");
    }

    public static void EnablePremium()
    {
        Print("EnablePremium");
    }
}
