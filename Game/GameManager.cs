/*
 * Drives the level flow: on start it picks render quality and field of view, then builds each
 * level through the other managers and places the tank, balls and rings for each sub-level. A
 * canAcceptCall flag lets only the first clear or fail act per attempt. PlayerPrefs CurrentLevel
 * selects the theme and tower skin, and it rises once a level is cleared.
 */
using UnityEngine;
using LPWAsset;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    /// <summary>
    /// Raised by StartSubLevel and ContinueGame and dropped by SubLevelClear and LevelFail, so a
    /// second clear or fail call in the same attempt returns early.
    /// </summary>
    bool canAcceptCall = false;
    public int multiplier;
    public long score = 0;


    public Transform CameraParent;

    public LowPolyWaterScript LowPolyWater;

    public bool isV15AB;

    void Start()
    {


        if (instance == null)
        {
            instance = this;
        }

        Application.targetFrameRate = 60;

        // The object the Android layer sends its messages to by name.
        Module.InitAndroidCustomAPI();

        // 100 is the first-run sentinel: no quality has been stored yet, so one is picked from
        // screen height and saved.
        if (PlayerPrefs.GetInt("QualityControl", 100) == 100)
        {
            // A 1600-pixel-tall screen gets level 1 with HDR and MSAA off; 1800 or more gets level
            // 2 and a later performance check.
            if (Screen.height < 1800)
            {
                QualitySettings.SetQualityLevel(1, true);
                PlayerPrefs.SetInt("QualityControl", 1);

                SetQuality(PlayerPrefs.GetInt("QualityControl", 1));
            }
            else
            {
                QualitySettings.SetQualityLevel(2, true);
                PlayerPrefs.SetInt("QualityControl", 2);
                // CheckDevicePerformance runs 5 s later and may demote this saved 2 to 1.
                Invoke("CheckDevicePerformance", 5);

                SetQuality(PlayerPrefs.GetInt("QualityControl", 1));
            }

        }
        else
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityControl", 1), true);
            SetQuality(PlayerPrefs.GetInt("QualityControl", 1));
        }


        float aspect = (float)Screen.height / Screen.width;


        // Tall screens get a wider view: 2340x1080 gives 2.17 and FOV 65, while 1920x1080 gives
        // 1.78 and keeps the camera's value.
        if (aspect > 1.9f)
        {

            Camera.main.fieldOfView = 65;


        }


        // By the end of the 0.1 s delay, managers that set instance in their own Start, such as
        // HUD_Manager, have already done so.
        Invoke("InitiateGame", 0.1f);

    }


    void SetQuality(int _quality)
    {

        // Quality 2 keeps the camera's HDR and MSAA; any other level turns both off.
        if (_quality == 2) { return; }

        Camera.main.allowHDR = false;
        Camera.main.allowMSAA = false;

    }
    void CheckDevicePerformance()
    {
        // This samples a single frame: a deltaTime of 0.02 s gives 50, which is below 55, so
        // quality drops to 1 and stays saved.
        float frameRate = 1 / Time.deltaTime;
        if (frameRate < 55)
        {
            print("Decreasing Quality " + frameRate);
            QualitySettings.SetQualityLevel(1, true);
            PlayerPrefs.SetInt("QualityControl", 1);

            SetQuality(PlayerPrefs.GetInt("QualityControl", 1));

        }
    }
    public void InitiateGame()
    {
        StartNewLevel();
    }

    public void StartNewLevel()
    {
        Debug.Log("xxz Start New level = " + System.Convert.ToString(PlayerPrefs.GetInt("CurrentLevel", 1)));
        // The theme is set first because later steps read CurrentColorObj, such as the dot colors
        // in SetHitCountValues.
        ColorManager.instance.SetColor();

        RockManager.instance.ResetRocks();


        LevelManager.instance.CreateNewLevel();

        HUD_Manager.instance.CreateDots();
        HUD_Manager.instance.UpdateScoreText();
        BaseManager.instance.SetAllBase();

        BallsManager.instance.ResetBar();

        AudioManager_Pitch.instance.SetClipCounter();

        if (isV15AB)
        {
            TankAnimation.instance.EnableTank();
        }

        StartSubLevel();

        VoodooSauce.OnGameStarted();
    }

    public void StartSubLevel()
    {

        StackManager.instance.defaultPos = BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].StackPos.position;
        RingsManager.instance.transform.position = BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].StackPos.position + new Vector3(0, -0.5f, 0);


        if (LevelManager.instance.currentPatternNo == 0)
        {
            // Only the first sub-level snaps the tank to its base; later ones reach theirs along
            // the path set in SubLevelClear.
            TankAnimation.instance.AssignPosition(new Vector3[] { BaseManager.instance.BaseArray[0].TankPos.position });
        }


        BallsManager.instance.transform.forward = TankAnimation.instance.transform.forward;
        // Balls sit one unit behind the tank along its facing and are then pinned to height -1.75.
        BallsManager.instance.transform.position = TankAnimation.instance.transform.position - TankAnimation.instance.transform.forward.normalized;

        Vector3 ballsPos = BallsManager.instance.transform.position;
        ballsPos.y = -1.75f;
        BallsManager.instance.transform.position = ballsPos;
        BaseManager.instance.SetStaticCollider();


        canAcceptCall = true;


        RingsManager.instance.GenerateRings();

        BallsManager.instance.GenerateBalls();



        HUD_Manager.instance.SetHitCountValues();
        // Tower skins cycle by level the same way as themes: level 4 with 3 skins uses skin 0.
        StackManager.instance.stackSkinsCounter = (PlayerPrefs.GetInt("CurrentLevel", 1) - 1) % StackManager.instance.StackTowerArray.Length;
        StackManager.instance.AssignCurrentTower(StackManager.instance.stackSkinsCounter, LevelManager.instance.HitValuesArray[LevelManager.instance.currentPatternNo]);

        CustomHaptic.instance.Trigger_Medium();


    }
    public void StartInput()
    {

        BallsManager.instance.StartInput();

    }

    public void ContinueGame()
    {



        canAcceptCall = true;
        RingsManager.instance.UnpauseRingsRotation();
        BallsManager.instance.GenerateBalls_Continue();
        BallsManager.instance.StartInput();


        if (isV15AB)
        {
            TankAnimation.instance.EnableTank();
        }

        VoodooSauce.TrackCustomEvent("CountinueBtnPress");
    }
    public void LevelClear()
    {

        // The clear screen appears 1 s later, and CurrentLevel advances only when it does.
        Invoke("EnableLevelClearScreeen", 1f);

        VoodooSauce.OnGameFinished(true, instance.score);
    }


    public void StopRings()
    {
        RingsManager.instance.StopRingsRotation();
        RingsManager.instance.GoDown();

        BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].StaticCollider.gameObject.SetActive(false);

    }
    public void SubLevelClear()
    {
        // Only the first of SubLevelClear or LevelFail after a start acts; input stops at once.
        if (!canAcceptCall) { return; }
        canAcceptCall = false;

        BallsManager.instance.StopInput();

        bool isLevelClear = LevelManager.instance.CheckLevelClear();

        if (!isLevelClear)
        {
            Vector3[] arr = new Vector3[4];
            // The tank path starts at the previous base's stack, so currentPatternNo must be at
            // least 1 whenever the level is not yet clear.
            arr[0] = BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo - 1].StackPos.position;
            arr[1] = BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].MiddlePos.position;
            arr[2] = BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].TankPos.position;
            arr[3] = BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].StackPos.position;

            TankAnimation.instance.AssignPosition(arr);

        }
        else
        {
            LevelClear();
        }

        CustomHaptic.instance.Trigger_Heavy();
        Invoke("DelayHapticTriggerHeavy", 0.4f);

    }

    void DelayHapticTriggerHeavy()
    {
        CustomHaptic.instance.Trigger_Heavy();
    }

    public void LevelFail()
    {
        if (!canAcceptCall) { return; }
        canAcceptCall = false;

        RingsManager.instance.StopRingsRotation();
        BallsManager.instance.StopInput();
        BallsManager.instance.StopAllBalls();

        if (isV15AB)
        {
            Invoke("ShowCountinue", 2f);
        }
        else
        {
            Invoke("ShowCountinue", 1f);
        }

        VoodooSauce.OnGameFinished(false, instance.score);

        CustomHaptic.instance.Trigger_Heavy();

    }

    void ShowCountinue()
    {
        Debug.Log("xxz Game Over Show Continue!");

        // When the rewarded-video check returns true the continue popup opens; otherwise the fail
        // screen shows directly.
        if (VoodooSauce.IsRewardedVideoAvailable())
        {
            CountinueScreen.instance.EnablePopup(true);
        }
        else
        {
            EnableLevelFailScreeen();
        }
    }

    void EnableLevelClearScreeen()
    {

        Leaderboard.instance.SendScoreLeaderboard(PlayerPrefs.GetInt("CurrentLevel", 1));

        LevelClearScreen.instance.EnableObj(true);

        // The increment comes after the leaderboard gets the cleared level's number, so the next
        // StartNewLevel loads the following level.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1) + 1);

    }

    void EnableLevelFailScreeen()
    {
        LevelFailScreen.instance.EnableObj(true);
    }



    public void StartCameraRotation()
    {
        // Killing first keeps repeated calls from stacking rotations; the loop makes one linear
        // turn every 30 s, endlessly.
        CameraParent.DOKill();

        CameraParent.DOLocalRotate(new Vector3(0, 360, 0), 30 , RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);

    }



    public void StartGameFromMenu()
    {
        // Input starts only once the stack is out and the menu is hidden; otherwise the call does
        // nothing.
        if (!StackManager.instance.isStackOut) { return; }
        if (!Menu.instance.gameObject.activeSelf)
        {
            StartInput();
        }
    }

}
