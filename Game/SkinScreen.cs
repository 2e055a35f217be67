/*
 * Runs the skin selection screen. While it is open, the ring, canvas, tank and HUD objects are
 * hidden, the arrow buttons step an index through StackManager's tower array, and each step
 * previews that tower. Leaving puts back the tower saved in stackSkinsCounter with the current
 * pattern's hit value and reopens the menu two seconds later. The screen hides itself in Start
 * after registering as the shared instance.
 */
using UnityEngine;

public class SkinScreen : MonoBehaviour
{

    public static SkinScreen instance;
    public GameObject RingObj, CanvasObj, TankObj;
    public GameObject HudManager;
    public GameObject LeftBtnObj;
    public GameObject RightBtnObj;
    int counter = 0;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        gameObject.SetActive(false);
    }


    public void EnableScreen(bool _isEnable)
    {
        gameObject.SetActive(_isEnable);
        RingObj.SetActive(!_isEnable);
        CanvasObj.SetActive(!_isEnable);
        TankObj.SetActive(!_isEnable);
        HudManager.SetActive(!_isEnable);

        if(_isEnable)
        {
            // Browsing starts at the stored skin index, which is previewed at once.
            counter = StackManager.instance.stackSkinsCounter;
            SetLeftRightBtn();
            StackManager.instance.AssignCurrentTower(counter, 10);
        }
    }

    public void LeftBtn()
    {
        counter--;
        SetLeftRightBtn();
        GenerateSelectedTower();
    }

    public void RightBtn()
    {
        counter++;
        SetLeftRightBtn();
        GenerateSelectedTower();
    }


    void SetLeftRightBtn()
    {
        // Clamps counter to 0..Length-1 and hides the arrow at each end; with 5 towers, a counter
        // of 5 becomes 4 and the right arrow is hidden.
        if (counter <= 0)
        {
            counter = 0;
            LeftBtnObj.SetActive(false);
            RightBtnObj.SetActive(true);
        }
        else if(counter >= StackManager.instance.StackTowerArray.Length - 1)
        {
            counter = StackManager.instance.StackTowerArray.Length - 1;
            RightBtnObj.SetActive(false);
            LeftBtnObj.SetActive(true);
        }
        else
        {
            RightBtnObj.SetActive(true);
            LeftBtnObj.SetActive(true);
        }
    }

    void GenerateSelectedTower()
    {
        StackManager.instance.AssignCurrentTower(counter, 10);
    }
    public void BackBtn()
    {
        // Repeat taps while the return to the menu is pending are ignored.
        if (IsInvoking("EnableMenu"))
            return;

        LeftBtnObj.SetActive(false);
        RightBtnObj.SetActive(false);
        // The saved skin, not the one being previewed, is put back, using the hit value of the
        // current pattern.
        StackManager.instance.AssignCurrentTower(StackManager.instance.stackSkinsCounter, LevelManager.instance.HitValuesArray[LevelManager.instance.currentPatternNo]);
        Invoke("EnableMenu", 2f);
    }

    void EnableMenu()
    {
        EnableScreen(false);
        Menu.instance.EnableObj(true);
    }

}
