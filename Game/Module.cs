/*
 * Static helpers link the game to Android: they make static calls on Java classes for ad, text and
 * toast actions, map purchase indexes to coin amounts, and wrap PlayerPrefs for skin and level
 * values. isAdShow goes back through AndroidCustomAPI.instance, so an AndroidCustomAPI component
 * must already exist, for example through InitAndroidCustomAPI, or the call meets a null instance.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

class Module
{
    public static void isAdShow(string adtype)
    {

        // AndroidCustomAPI.OnRewardCall then calls CountinueScreen.instance.GotoNextLevel.
        AndroidCustomAPI.instance.OnRewardCall(adtype);
	}

	public static void isAdShowFailed()
	{
       
        Debug.Log("xxz, kyxFailed");
        // The using block disposes the Java object reference once the static call returns.
        using (AndroidJavaObject jo = new AndroidJavaObject("com.vnzwzb.rmhz.business.AdBusiness"))
        {
            jo.CallStatic("showIAd");
        }

    }

    public static void InitAndroidCustomAPI()
    {
        // Awake runs inside AddComponent, which sets AndroidCustomAPI.instance and renames the
        // object to the type name, the same name given here.
        GameObject androidCustomAPI = new GameObject("AndroidCustomAPI");
        androidCustomAPI.AddComponent<AndroidCustomAPI>();
        GameObject.DontDestroyOnLoad(androidCustomAPI);
        Debug.Log("xxz，AndroidCustomAPI");

    }

    public static void isAdShowWin()
	{
       
        Debug.Log("xxz, kyxShowWin");
        AndroidJavaObject jo = new AndroidJavaObject("com.vnzwzb.rmhz.business.AdBusiness");
		jo.CallStatic("showBAd");
	}


    /// <summary>
    /// Indexes 0 to 5 map to labels with no space, for example 20000Coins for index 1, and any
    /// other index returns an empty string.
    /// </summary>
    public static string getCoinPriceStr(int index)
    {
        string coinPrice = "";
        switch (index)
        {
            case 0:
		    	coinPrice = (10000 + "Coins");
                break;
            case 1:
                coinPrice = (20000 + "Coins");
                break;
            case 2:
                coinPrice = (40000 + "Coins");
                break;
            case 3:
                coinPrice = (60000 + "Coins");
                break;
            case 4:
                coinPrice = (100000 + "Coins");
                break;
            case 5:
                coinPrice = (200000 + "Coins");
                break;
        }
        return coinPrice;

    }


    /// <summary>
    /// Indexes here run from 1 to 6, so index 1 gives 10000 while getCoinPriceStr(1) gives the
    /// 20000 label, and any other index returns 0.
    /// </summary>
    public static int getCoinPriceInt(int index)
    {
        int coinPrice = 0;
        switch (index)
        {
            case 1:
                coinPrice = 10000;
                break;
            case 2:
                coinPrice = 20000;
                break;
            case 3:
                coinPrice = 40000;
                break;
            case 4:
                coinPrice = 60000;
                break;
            case 5:
                coinPrice = 100000;
                break;
            case 6:
                coinPrice = 200000;
                break;
        }
        return coinPrice;

    }

    public static bool isRewardLoaded(string tag)
    {
        Debug.Log("xxz, isAvailable");
        // Off Android no Java class is touched, so the method reports no reward available.
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        AndroidJNIHelper.debug = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.studio.shell.assist.SDKAssist"))
        {
            return jc.CallStatic<bool>("isIncentivizedAvailable", tag);
        }
    }

    public static void ThrowNull()
    {
        throw new NullReferenceException();
    }

    public static void isRemoveAds()
    {
        Debug.Log("xxz, RemoveAds");
        AndroidJavaObject jo = new AndroidJavaObject("com.mcftye.ugjn.assist.SDKAssist");
        jo.CallStatic("onNoAd");
    }
    /// <summary>
    /// str is only logged, and the Java call receives no arguments.
    /// </summary>
    public static void CallHideContinueText(string str)
    {
        Debug.Log("xxz, try to skin = " + str);
        AndroidJavaObject jo = new AndroidJavaObject("com.vnzwzb.rmhz.GameGlobal");
        jo.CallStatic("removeText");
    }

    public static void SetSkinCache(string key, string skin)
    {
        PlayerPrefs.SetString(key, skin);
    }

    public static string GetSkinCache(string key)
    {
        return PlayerPrefs.GetString(key, "xxz");
    }

    public static void SetLevelNum(string key, int level)
    {
        PlayerPrefs.SetInt(key, level);
    }

    public static int GetLevelNum(string key)
    {
        // A missing key reads as level 0.
        return PlayerPrefs.GetInt(key, 0);
    }


    /// <summary>
    /// score is only logged and is not passed to Java.
    /// </summary>
    public static void CallShowContinueText(string score)
    {
        Debug.Log("xxz, try to skin = " + score);
        AndroidJavaObject jo = new AndroidJavaObject("com.vnzwzb.rmhz.GameGlobal");
        jo.CallStatic("showText");
    }

    public static void CallAndroidShowToast()
    {
        Debug.Log("xxz, call android show toast");
        AndroidJavaObject jo = new AndroidJavaObject("com.mcftye.ugjn.base.GameSkin");
        jo.CallStatic("showTitle");
    }

}
