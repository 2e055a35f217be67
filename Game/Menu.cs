/*
 * Drives the main menu: it registers itself as the shared Menu.instance, sets the sound and haptic
 * cross icons from PlayerPrefs, shows GDPR, banner and cross-promo items through VoodooSauce, and
 * routes buttons to the game, skin, level and purchase actions. Sound and haptics are stored as 1
 * for on and 0 for off, and both default to on. The buy popup opened here is closed by
 * MyPurchaseDelegate once that purchase completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Menu : MonoBehaviour
{

    public static Menu instance;
    public Image VolumeCross;
    public Image HapticCross;
    public GameObject SettingsPanel;
    public Button GDPRBtnObj;
    public Button LeaderboardBtnObj;
    public GameObject BuyPopupObj;
    public GameObject PlayBtnObj;
    void Start()
    {
        // Only the first Menu to start becomes the shared instance; any later one keeps running
        // but is not reachable through it.
        if (instance == null)
        {
            instance = this;
        }
        SetVolumeBtn();
        SetHapticBtn();

        // The GDPR button is shown only when the callback reports that consent rules apply.
        VoodooSauce.RequestGdprApplicability((bool is_applicable) => {

            if (is_applicable)
            {
                GDPRBtnObj.gameObject.SetActive(true);

            }
            else
            {
                GDPRBtnObj.gameObject.SetActive(false);
            }

        });

        LeaderboardBtnObj.gameObject.SetActive(false);
        // The banner is requested one second after start; Invoke finds the method by name, so the
        // string must match EnableBanner.
        Invoke("EnableBanner", 1f);

        // In this variant the play button's first trigger is removed and replaced by a
        // PointerClick entry that calls PlayBtn.
        if(GameManager.instance.isV15AB)
        {
            PlayBtnObj.GetComponent<EventTrigger>().triggers.RemoveAt(0);

            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener((eventData) => { instance.PlayBtn(); });
            PlayBtnObj.GetComponent<EventTrigger>().triggers.Add(entry);
        }
        EnableObj(true);
    }

    public void EnableBanner()
    {
        VoodooSauce.ShowBanner(MyBannerDisplayedCallback);
    }

    void MyBannerDisplayedCallback(float _digit)
    {
        print("Banner Displayed");
    }

    /// <summary>
    /// Showing the menu also shows the cross-promo, and hiding the menu hides it.
    /// </summary>
    public void EnableObj(bool isEnable)
    {
        gameObject.SetActive(isEnable);

        if (isEnable)
        {
            VoodooSauce.ShowCrossPromo(null, null);
        }
        else
        {
            VoodooSauce.HideCrossPromo();
        }
    }

    public void PlayBtn()
    {
        EnableObj(false);
        CloseSettingsBtn();
        GameManager.instance.StartGameFromMenu();
    }

    public void SettingsBtn()
    {
        if (SettingsPanel.activeSelf)
        {
            CloseSettingsBtn();
        }
        else
        {
            SettingsPanel.SetActive(true);
            // Each child grows to full size over 0.15 s, staggered by 0.08 s per index: child 0
            // starts at once, child 2 after 0.16 s.
            for (int i = 0; i < SettingsPanel.transform.childCount; i++)
            {
                SettingsPanel.transform.GetChild(i).DOScale(Vector3.one, 0.15f).SetDelay(i * 0.08f).SetEase(Ease.Linear);
            }
        }

    }

    void CloseSettingsBtn()
    {
        SettingsPanel.SetActive(false);
        // Children are reset to zero scale so the next opening animates them in again.
        for (int i = 0; i < SettingsPanel.transform.childCount; i++)
        {
            SettingsPanel.transform.GetChild(i).localScale = Vector3.zero;
        }
    }

    public void SkinBtn()
    {
        EnableObj(false);
        SkinScreen.instance.EnableScreen(true);
    }

    public void BallSkinBtn()
    {
        ComingSoonScreen.instance.EnableScreen(true);
        VoodooSauce.HideCrossPromo();
    }

    public void LeaderboardBtn()
    {
        Leaderboard.instance.ShowLeaderboard();
    }

    public void RateBtn()
    {
        Application.OpenURL(Custom_IDN.GetRateLink());
    }

    public void VolumeBtn()
    {
        // A missing key counts as 1, so sound starts on; each press flips between 1 and 0, then
        // refreshes the cross icon.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        SetVolumeBtn();
    }

    public void SetVolumeBtn()
    {
        // The cross is shown only while sound is off (0).
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            VolumeCross.gameObject.SetActive(false);
        }
        else
        {
            VolumeCross.gameObject.SetActive(true);
        }
    }

    public void HapticBtn()
    {
        // Same toggle as VolumeBtn, stored under the Haptic key.
        if (PlayerPrefs.GetInt("Haptic", 1) == 1)
        {
            PlayerPrefs.SetInt("Haptic", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Haptic", 1);
        }
        SetHapticBtn();
    }

    public void SetHapticBtn()
    {
        if (PlayerPrefs.GetInt("Haptic", 1) == 1)
        {
            HapticCross.gameObject.SetActive(false);
        }
        else
        {
            HapticCross.gameObject.SetActive(true);
        }
    }

    public void NoAdsBtn()
    {
        Debug.Log("xxz No Ads Click ");
        BuyPopupObj.SetActive(true);
    }

    public void BuyBtnBuyPopUp()
    {
        // Buys the first listed product ID; the result is handled by MyPurchaseDelegate.
        VoodooSauce.Purchase(Custom_IDN.NonConsumableProductIDs_Google[0]);
    }


    public void CancelBtnBuyPopUp()
    {
        BuyPopupObj.SetActive(false);
    }
    public void RestoreBtn()
    {
        VoodooSauce.RestorePurchases();
    }

    public void GDPRBtn()
    {
        VoodooSauce.ShowGDPRSettings(null);
    }

    public void RightBtnClick()
    {
        // The level defaults to 1; the next level is saved before the game is rebuilt from it, so
        // 3 becomes 4.
        PlayerPrefs.SetInt("CurrentLevel",PlayerPrefs.GetInt("CurrentLevel",1)+1);
        GameManager.instance.InitiateGame();
    }


    public void LeftBtnClick()
    {
        // The level never drops below 1: at 1 nothing happens, at 3 it becomes 2 and the game is
        // rebuilt.
        if (PlayerPrefs.GetInt("CurrentLevel", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1) - 1);
            GameManager.instance.InitiateGame();
        }
    }

}
