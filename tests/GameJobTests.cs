/*
 * Plays scene `game` through host commands and checks menus, effects, firing, stages, level clear
 * and fail flows. It compares object state, PlayerPrefs and printed output, including
 * VoodooSauce's lines. GameTest is the shared base: Start sets the level and presses play, and Run
 * turns "tap" into a click and fails on printed errors. Frame advances one step of about 1/60 s
 * and records each ring's turn; Nearest uses that turn to predict how close a ball fired now would
 * pass tagged parts. Play loops frames until a condition holds. Some tests set
 * REWARDED_VIDEO_READY or GDPR_APPLICABLE, which VoodooSauce reads at each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays scene `game` as a person does: taps, and holds to fire only while a ball fired now clears the turning rings.
public abstract class GameTest : PlayerTest
{
    /// <summary>
    /// These hold the last seen yaw of each ring and its change over the last frame; Frame fills
    /// both and Nearest reads turn. They are keyed by Transform, so a ring that replaces another
    /// starts with no entry. Nearest answers NaN until Frame has seen that ring twice.
    /// </summary>
    readonly Dictionary<Transform, float> angle = new Dictionary<Transform, float>(), turn = new Dictionary<Transform, float>();

    /// <summary>
    /// CurrentLevel is written before Load. After 3 s PlayBtn is pressed: a click under v15ab, a
    /// pointer-down otherwise. Play_StartsInputOnceTheTowerIsOut shows that pointer-down leaves the
    /// v15ab menu up.
    /// </summary>
    protected void Start(bool v15ab = false, int level = 1)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Load("game", v15ab);
        Run("wait 3", v15ab ? "tap PlayBtn" : "send PlayBtn OnPointerDown");
    }

    // "tap PATH" clicks the button (or trigger) at PATH; a command error or an exception in the game fails the test.
    protected new string Run(params string[] lines)
    {
        // Substring(4) drops "tap ", so "tap Menu/RightBtn" becomes "send Menu/RightBtn
        // OnPointerClick". Other lines pass through unchanged.
        string printed = base.Run(Array.ConvertAll(lines, l => l.StartsWith("tap ") ? "send " + l.Substring(4) + " OnPointerClick" : l));
        // The check covers the whole printed output of the batch, so an error from any line fails
        // the test, not just the last.
        Assert.DoesNotContain("error: ", printed);
        Assert.DoesNotContain("Exception", printed);
        return printed;
    }

    protected static string Text(string path) => Get<Text>(path).text;
    protected static bool Active(string path) => Find(path).activeInHierarchy;
    protected static int Stage => LevelManager.instance.currentPatternNo;
    protected static int Pieces => StackManager.instance.stackList.Count;
    /// <summary>
    /// Read from the HUD/Score label. long.Parse throws if that text is not an integer.
    /// </summary>
    protected static long Score => long.Parse(Text("HUD/Score"));
    /// <summary>
    /// The first child of RingsManager, the ring that tests read yaw and height from.
    /// </summary>
    protected static Transform Ring => RingsManager.instance.transform.GetChild(0);
    /// <summary>
    /// Counts active Border-tagged parts that have a BoxCollider, under all rings. This is the same
    /// set that Nearest("Border") measures against.
    /// </summary>
    protected static int Parts => Boxes(RingsManager.instance.transform, "Border", new List<Transform>()).Count;

    /// <summary>
    /// Holds the screen if hold is set, otherwise waits. It then stores each current ring's yaw and
    /// the change since the last Frame. DeltaAngle keeps that change in -180..180, so going from
    /// 359 to 1 degree gives 2, not -358.
    /// </summary>
    protected string Frame(bool hold)
    {
        string printed = Run(hold ? "hold 0.0167" : "wait 0.0167");
        Transform rings = RingsManager.instance.transform;
        for (int i = 0; i < rings.childCount; i++)
        {
            Transform ring = rings.GetChild(i);
            // A ring seen for the first time gets NaN, which makes Nearest wait one more frame.
            turn[ring] = angle.TryGetValue(ring, out float before) ? Mathf.DeltaAngle(before, ring.eulerAngles.y) : float.NaN;
            angle[ring] = ring.eulerAngles.y;
        }
        return printed;
    }

    // How near a ball fired now passes the parts so tagged, the rings turning on as in the last frame; NaN until that is known.
    protected float Nearest(string tag)
    {
        Transform balls = BallsManager.instance.transform, rings = RingsManager.instance.transform;
        // With no rings, or no tagged part inside the height band, the result stays
        // float.MaxValue, which reads as a clear way.
        float nearest = float.MaxValue;
        for (int i = 0; i < rings.childCount; i++)
        {
            Transform ring = rings.GetChild(i);
            // One ring with an unknown turn makes the whole answer NaN. Any comparison with NaN is
            // false, so Play does not hold, and conditions such as Nearest(...) < 0.2f keep
            // waiting.
            if (!turn.TryGetValue(ring, out float step) || float.IsNaN(step))
            {
                return float.NaN;
            }
            foreach (Transform box in Boxes(ring, tag, new List<Transform>()))
            {
                // The ball steps 0.5 units along BallsManager's forward for k = 1..17, up to 8.5
                // units ahead. Each step is paired with one frame's turn of the ring. For example,
                // a turn of 2 degrees per frame puts a part 34 degrees on at k = 17.
                for (int k = 1; k <= 17; k++)
                {
                    Vector3 ball = balls.position + balls.forward * (0.5f * k);
                    // Rotates the part about a vertical axis through the ring's position, the same
                    // yaw that Frame measured with eulerAngles.y.
                    Vector3 p = ring.position + Quaternion.Euler(0, step * k, 0) * (box.position - ring.position);
                    // Only positions within 0.6 of the ball's height count. Distance is then taken
                    // in the horizontal XZ plane alone.
                    if (Mathf.Abs(p.y - ball.y) < 0.6f)
                    {
                        nearest = Math.Min(nearest, new Vector2(p.x - ball.x, p.z - ball.z).magnitude);
                    }
                }
            }
        }
        return nearest;
    }

    /// <summary>
    /// Walks depth first and recurses into every child, matched or not, so nested parts are found.
    /// The start transform itself is never tested. Results are appended to found, which callers
    /// pass in empty.
    /// </summary>
    static List<Transform> Boxes(Transform t, string tag, List<Transform> found)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.tag == tag && child.GetComponent<BoxCollider>() != null && child.gameObject.activeInHierarchy)
            {
                found.Add(child);
            }
            Boxes(child, tag, found);
        }
        return found;
    }

    // Frames until `until`, holding (if fire) while the way is clear; a fail is an error.
    protected string Play(Func<bool> until, bool fire = true)
    {
        StringBuilder printed = new StringBuilder();
        // until is checked before each frame, so if it already holds, no frame runs and the result
        // is empty.
        for (int f = 0; !until(); f++)
        {
            // 7200 frames of 1/60 s make two minutes.
            Assert.True(f < 7200, "not reached in two minutes of play");
            // Holds only while the nearest predicted Border is more than 1 unit away. NaN, or a
            // closer pass, means a plain wait, so an unknown turn never fires.
            string frame = Frame(fire && Nearest("Border") > 1f);
            // VoodooSauce prints "OnGameFinished False" when levelComplete is false, and that
            // fails the test in the frame it appears.
            Assert.DoesNotContain("OnGameFinished False", frame);
            printed.Append(frame);
        }
        return printed.ToString();
    }

    // Fires one ball straight into a ring part and waits for the fail.
    protected string Fail()
    {
        // Waits without firing until a ball fired now would pass within 0.2 of a Border. It then
        // holds one frame to fire and waits up to 60 more frames, about a second, for the fail
        // line.
        string printed = Play(() => Nearest("Border") < 0.2f, false) + Frame(true);
        for (int f = 0; f < 60 && !printed.Contains("OnGameFinished False"); f++)
        {
            printed += Frame(false);
        }
        Assert.Contains("OnGameFinished False", printed);
        return printed;
    }
}

public class StartAndMenuTests : GameTest
{
    [Fact]
    public void Start_BuildsTheLevelAndShowsTheMenu()
    {
        Load("game");
        string printed = Run("wait 3");
        Assert.Equal(65, Camera.main.fieldOfView);
        Assert.Equal(2, PlayerPrefs.GetInt("QualityControl"));
        Assert.Equal("Sunset", ColorManager.instance.CurrentColorObj.name);
        Assert.Equal((Color)ColorManager.instance.CurrentColorObj.FogColor, Camera.main.backgroundColor);
        Assert.Equal("LEVEL 1", Text("HUD/Level"));
        LevelManager levels = LevelManager.instance;
        Assert.Equal(3, levels.subLevelCount);
        Assert.Equal(levels.HitValuesArray[0], Pieces);
        Assert.True(StackManager.instance.isStackOut);
        Assert.Equal((Pieces + 3).ToString(), Text("Base0/HitText"));
        Assert.Equal(levels.SelectedPatterns[0].RingList.Count, RingsManager.instance.transform.childCount);
        Assert.Equal(Pieces + 3, BallsManager.instance.BallsList.Count);
        Assert.Equal("Chest(Clone)", BaseManager.instance.GemList[2].name);
        Assert.True(Active("Base2/BossLevelText") && !Active("Base1/BossLevelText"));
        Assert.True(Active("Menu") && !Active("GDPRBtn"));
        Assert.Contains("VoodooSauce.ShowBanner", printed);
        Assert.Contains("VoodooSauce.ShowCrossPromo", printed);

        // Set before the second Load. VoodooSauce reads the variable anew at each
        // RequestGdprApplicability, so only the scene loaded after this sees it.
        Environment.SetEnvironmentVariable("GDPR_APPLICABLE", "1");
        Load("game");
        Run("wait 1");
        Assert.True(Active("GDPRBtn"));
    }

    [Fact]
    public void Play_StartsInputOnceTheTowerIsOut()
    {
        Load("game");
        // Pointer-down hides the menu, yet half a second of holding fires nothing (counter stays
        // 0). After 1.5 s more, a 0.1 s hold does fire.
        string printed = Run("wait 1", "send PlayBtn OnPointerDown", "hold 0.5");
        Assert.False(Active("Menu"));
        Assert.Contains("VoodooSauce.HideCrossPromo", printed);
        Assert.Equal(0, BallsManager.instance.counter);
        Run("wait 1.5", "hold 0.1");
        Assert.True(BallsManager.instance.counter > 0);

        // Under v15ab, pointer-down leaves the menu up; only a click on PlayBtn starts play.
        Load("game", true);
        Run("wait 3", "send PlayBtn OnPointerDown");
        Assert.True(Active("Menu"));
        Run("tap PlayBtn", "hold 0.1");
        Assert.False(Active("Menu"));
        Assert.True(BallsManager.instance.counter > 0);
    }

    [Fact]
    public void Settings_PanelOpensAndClosesAndTogglesSoundAndHaptics()
    {
        Load("game");
        Run("wait 1", "tap SettingsBtn", "wait 0.5");
        Assert.True(Active("SettingsPanel"));
        Assert.Equal(Vector3.one, Find("RateBtn").transform.localScale);
        Run("tap VolumeBtn", "tap HapticBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1) + PlayerPrefs.GetInt("Haptic", 1));
        Assert.True(Active("VolumeCross") && Active("HapticCross"));
        Run("tap VolumeBtn", "tap HapticBtn");
        Assert.Equal(2, PlayerPrefs.GetInt("Sound", 0) + PlayerPrefs.GetInt("Haptic", 0));
        // activeSelf tests the crosses themselves. activeInHierarchy would also be false if only a
        // parent were hidden.
        Assert.False(Find("VolumeCross").activeSelf || Find("HapticCross").activeSelf);
        Run("tap SettingsBtn");
        Assert.False(Active("SettingsPanel"));
        Assert.Equal(Vector3.zero, Find("RateBtn").transform.localScale);
    }

    [Fact]
    public void Menu_ButtonsChangeTheLevelAndCallTheServices()
    {
        Load("game");
        Run("wait 1");
        Run("tap Menu/RightBtn", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("LEVEL 2", Text("HUD/Level"));
        Run("tap Menu/LeftBtn", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("LEVEL 1", Text("HUD/Level"));
        // Purchase goes through VoodooSauce, which answers with OnPurchaseFailure, so
        // EnablePremium never prints. BuyPopup stays open until CancelBtn.
        string printed = Run("tap RateBtn", "tap LeaderboardBtn", "tap GDPRBtn",
            "tap NoAdsBtn", "tap RestoreBtn", "tap BuyBtn");
        foreach (string line in new[] { "OpenURL: market://details?id=com.company.game", "Social.ShowLeaderboardUI", "VoodooSauce.ShowGDPRSettings",
            "xxz No Ads Click", "VoodooSauce.RestorePurchases", "VoodooSauce.Purchase com.company.game.noads: not paid" })
        {
            Assert.Contains(line, printed);
        }
        Assert.DoesNotContain("EnablePremium", printed);
        Assert.True(Active("BuyPopup"));
        Run("tap CancelBtn");
        Assert.False(Active("BuyPopup"));
    }

    [Fact]
    public void Skins_BrowseTowersWithinBoundsAndBackRestoresTheSavedOne()
    {
        Load("game");
        Run("wait 3", "tap SkinBtn", "wait 1.5");
        StackTower[] towers = StackManager.instance.StackTowerArray;
        Assert.True(Active("SkinScreen"));
        Assert.False(Find("Canvas").activeSelf || Find("Tank").activeSelf || Find("RingsManager").activeSelf);
        // The skin screen shows a tower of 10 pieces instead of the level's own.
        Assert.Equal(10, Pieces);
        Assert.False(Active("SkinScreen/LeftBtn"));
        Run("tap SkinScreen/RightBtn", "wait 1.5");
        Assert.Equal(towers[1].StackType.ToString(), Shape());
        Assert.True(Active("SkinScreen/LeftBtn"));
        // Three right taps from tower 0 still end on towers[2] with RightBtn hidden, so the tap
        // past the last tower leaves it unchanged.
        Run("tap SkinScreen/RightBtn", "wait 1.5", "tap SkinScreen/RightBtn", "wait 1.5");
        Assert.Equal(towers[2].StackType.ToString(), Shape());
        Assert.False(Active("SkinScreen/RightBtn"));
        // Going back takes between 1.9 and 2.1 s: the screen is still up at 1.9 s and gone 0.2 s
        // later.
        Run("tap SkinScreen/BackBtn", "wait 1.9");
        Assert.True(Active("SkinScreen"));
        Run("wait 0.2");
        Assert.False(Active("SkinScreen"));
        Assert.True(Active("Menu") && Active("Tank") && Active("RingsManager"));
        Assert.Equal(towers[0].StackType.ToString(), Shape());
        // Going back restores tower 0 and the first stage's piece count.
        Assert.Equal(LevelManager.instance.HitValuesArray[0], Pieces);
    }

    /// <summary>
    /// Name of the active child of the bottom stack piece, compared with a tower's StackType name.
    /// </summary>
    static string Shape() => StackManager.instance.stackList[0].GetComponent<StackElement>().CurrentActiveChild.name;

    [Fact]
    public void BallSkins_ShowComingSoonForASecondThenTheCrossPromo()
    {
        Load("game");
        Run("wait 1");
        // ComingSoonScreen is still up at 0.9 s and gone by 1.1 s, when the cross promo shows
        // again.
        string printed = Run("tap BallSkinBtn", "wait 0.9");
        Assert.True(Active("ComingSoonScreen"));
        Assert.Contains("VoodooSauce.HideCrossPromo", printed);
        printed = Run("wait 0.2");
        Assert.False(Active("ComingSoonScreen"));
        Assert.Contains("VoodooSauce.ShowCrossPromo", printed);
    }

    [Fact]
    public void Effects_MoveTheCameraTankRingsAndTitle()
    {
        Load("game");
        Run("wait 3", "send GameManager StartCameraRotation", "wait 7.5");
        // 7.5 s after StartCameraRotation, the camera parent's yaw is 90 within 1 degree.
        Assert.Equal(90, Find("CameraParent").transform.localEulerAngles.y, 1);
        Vector3 camera = Find("MainCamera").transform.localPosition;
        // The shake moves the camera within 0.1 s, and 0.5 s later it is back exactly.
        Run("send MainCamera EnableShake", "wait 0.1");
        Assert.NotEqual(camera, Find("MainCamera").transform.localPosition);
        Run("wait 0.5");
        Assert.Equal(camera, Find("MainCamera").transform.localPosition);
        Run("send Tank TankAnim_Start", "wait 0.05");
        // The tank mesh recoils to z = -0.3 within 0.05 s and returns to 0 within the next 0.05 s.
        Assert.Equal(-0.3f, Find("TankMesh").transform.localPosition.z, 3);
        Run("wait 0.05");
        Assert.Equal(0, Find("TankMesh").transform.localPosition.z, 3);
        int rings = RingsManager.instance.transform.childCount;
        // RingsManager is still partway through scaling up after 0.05 s and at 1 after 0.6 s more.
        // BaseCircle ends at 0.64, and one ring is gone.
        Run("send RingsManager ScaleUpRing", "send BaseCircle ScaleAnimation", "wait 0.05");
        Assert.InRange(Find("RingsManager").transform.localScale.x, 0.1f, 0.9f);
        Run("wait 0.6");
        Assert.Equal(1, Find("RingsManager").transform.localScale.x, 3);
        Assert.Equal(0.64f, Find("BaseCircle").transform.localScale.x, 3);
        Assert.Equal(rings - 1, RingsManager.instance.transform.childCount);
        Run("hold 1 1080,2340");
        Assert.InRange(Find("Title").transform.localEulerAngles.y, 4, 5);
        Assert.Equal("60", Text("FPSCounter"));
        string printed = Run("send AudioManager PlayMusic", "send AudioManager StopMusic");
        Assert.Contains("AudioSource Play ", printed);
        Assert.Contains("AudioSource Stop", printed);
    }

    [Fact]
    public void AndroidBridge_MessagesReachTheGameAndModuleCallsJava()
    {
        Load("game");
        Run("wait 3");
        // OnRaffleCall 7 sets the gem count to 7, both on the HUD and in PlayerPrefs.
        Run("send AndroidCustomAPI OnRaffleCall 7", "send AndroidCustomAPI OnTestCall hello");
        Assert.Equal("7", Text("HUD/Gems"));
        Assert.Equal(7, PlayerPrefs.GetInt("Gem"));
        // OnRewardCall moves to level 2 and shows an interstitial.
        string printed = Run("send AndroidCustomAPI OnRewardCall video", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("LEVEL 2", Text("HUD/Level"));
        Assert.Contains("VoodooSauce.ShowInterstitial", printed);
        // Console output is redirected only around the two Module calls, so their printed Java
        // calls land in java; the old writer is restored before any assert.
        System.IO.TextWriter console = Console.Out;
        System.IO.StringWriter java = new System.IO.StringWriter();
        Console.SetOut(java);
        Module.isAdShowFailed();
        Module.isRemoveAds();
        Console.SetOut(console);
        // Before any Set, GetSkinCache answers "xxz" and GetLevelNum 0. Each Set is then read
        // back.
        Assert.Equal("xxz", Module.GetSkinCache("skin"));
        Module.SetSkinCache("skin", "gold");
        Assert.Equal("gold", Module.GetSkinCache("skin"));
        Assert.Equal(0, Module.GetLevelNum("best"));
        Module.SetLevelNum("best", 4);
        Assert.Equal(4, Module.GetLevelNum("best"));
        Assert.Contains("AndroidJavaObject com.vnzwzb.rmhz.business.AdBusiness CallStatic showIAd", java.ToString());
        Assert.Contains("AndroidJavaObject com.mcftye.ugjn.assist.SDKAssist CallStatic onNoAd", java.ToString());
    }

    [Fact]
    public void CreativeTestApp_HidesItselfAtStart()
    {
        Load("game");
        Run("wait 0.1");
        Assert.False(Find("CreativeTestApp").activeSelf);
        Assert.True(Find("ActivateCreativeApp").activeSelf);
    }

    [Fact]
    public void LeftButton_AtLevelOneStaysThere()
    {
        Load("game");
        Run("wait 1");
        // Left at level 1 keeps CurrentLevel at 1 and prints no "Start New level".
        string printed = Run("tap Menu/LeftBtn", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 1));
        Assert.DoesNotContain("Start New level", printed);
        Assert.Equal("LEVEL 1", Text("HUD/Level"));
    }

    [Fact]
    public void Purchase_OnlyTheNoAdsProductCompletedUnlocksPremium()
    {
        Load("game");
        Run("wait 1", "tap NoAdsBtn");
        // The completion is sent straight to MyPurchaseDelegate. A different product id leaves the
        // popup open and prints no EnablePremium.
        string printed = Run("send MyPurchaseDelegate OnPurchaseComplete com.company.game.other");
        Assert.DoesNotContain("EnablePremium", printed);
        Assert.True(Active("BuyPopup"));
        printed = Run("send MyPurchaseDelegate OnPurchaseComplete com.company.game.noads");
        Assert.Contains("VoodooSauce.EnablePremium", printed);
        Assert.False(Active("BuyPopup"));
    }

    [Fact]
    public void Levels_AddAStageEveryFiveLevelsAndCycleThemesAndTowers()
    {
        Load("game");
        Run("wait 1");
        // Five right taps go from level 1 to level 6.
        for (int i = 0; i < 5; i++)
        {
            Run("tap Menu/RightBtn");
        }
        Run("wait 3");
        LevelManager levels = LevelManager.instance;
        // Level 6 has four stages, one more than level 1's three.
        Assert.Equal(4, levels.subLevelCount);
        // The last stage, which shows BossLevelText, needs its pattern's HitCounter plus 2. Its
        // reward is 6 where the others give 3.
        Assert.Equal(levels.SelectedPatterns[3].HitCounter + 2, levels.HitValuesArray[3]);
        Assert.Equal(new[] { 3, 3, 3, 6 }, levels.RewardHitValuesArray);
        Assert.True(Active("Base3/BossLevelText") && !Active("Base2/BossLevelText") && !Active("Base4"));
        // The four stage dots sit 15 apart around 0, and Dot[4] sits at 2048.
        float[] dots = { -22.5f, -7.5f, 7.5f, 22.5f, 2048 };
        for (int i = 0; i < dots.Length; i++)
        {
            Assert.Equal(dots[i], Find("Dot[" + i + "]").transform.localPosition.x);
        }
        Assert.Equal("Berry", ColorManager.instance.CurrentColorObj.name);
        Assert.Equal(2, StackManager.instance.stackSkinsCounter);
        Assert.Equal("LEVEL 6", Text("HUD/Level"));
    }

    [Fact]
    public void RingPattern_RunWrappingFrom35To0MakesOnePart()
    {
        Load("game");
        Run("wait 1");
        // Taps right until the first stage's pattern is Single_1, giving up after 50 taps.
        for (int i = 0; LevelManager.instance.SelectedPatterns[0].name != "Single_1(Clone)"; i++)
        {
            Assert.True(i < 50, "no level starts with Single_1");
            Run("tap Menu/RightBtn");
        }
        Run("wait 0.1");
        Assert.Equal(1, Ring.childCount);
        Assert.Equal(4, Ring.GetChild(0).childCount);
        // The single part has 4 children and slice 360 - 40 = 320. Its yaw is -34 * 10 - 5 + 360 =
        // 15 degrees, and DeltaAngle puts it in -180..180 to compare.
        Assert.Equal(360 - 40, Ring.GetChild(0).GetComponent<RingObject>().slice);
        Assert.Equal(-34 * 10 - 5 + 360, Mathf.DeltaAngle(0, Ring.GetChild(0).localEulerAngles.y), 1);
    }
}

public class PlayTests : GameTest
{
    [Fact]
    public void Fire_BallsTakeTheBottomPiecesAndScoreTheLevel()
    {
        Start(level: 2);
        int pieces = Pieces;
        // The hit text shows pieces plus 3, so "3" means no pieces are left. At level 2 the score
        // is then 2 per piece.
        string printed = Play(() => Text("Base0/HitText") == "3");
        Assert.Equal(2 * pieces, Score);
        Assert.Equal(0, Pieces);
        // Both pitches, 0.9 and 1.1, are printed for the same sound.
        Assert.Contains("AudioSource PlayOneShot Perfect2 volume 0.08 pitch 0.9", printed);
        Assert.Contains("AudioSource PlayOneShot Perfect2 volume 0.08 pitch 1.1", printed);
        Assert.NotEqual("0%", Text("Percentage"));
        Assert.False(Active("Base0/StaticCollider"));
        Transform ring = Ring;
        float turned = ring.eulerAngles.y;
        // After 0.6 s the ring has stopped turning and has dropped below y = -5.
        Run("wait 0.6");
        Assert.Equal(turned, ring.eulerAngles.y);
        Assert.True(ring.position.y < -5);
    }

    [Fact]
    public void FireBall_TakesFivePiecesAndBreaksTheRingPartItMeets()
    {
        Start(level: 2);
        // First waits for the fire-ball bar with more than five pieces and the tower out. Then,
        // without firing, it waits until a ball would pass within 0.2 of a Border.
        Play(() => Find("FireBallBar").activeSelf && Pieces > 5 && StackManager.instance.isStackOut);
        Play(() => Nearest("Border") < 0.2f, false);
        int pieces = Pieces, parts = Parts;
        long score = Score;
        // Although aimed at a Border, the fire ball ends no game. It takes five pieces (score
        // +10), breaks parts and hides the bar. The hit text becomes the remaining pieces plus the
        // stage's reward value.
        string printed = Run("tap FireBallBtn", "wait 0.6");
        Assert.DoesNotContain("OnGameFinished", printed);
        Assert.Equal(pieces - 5, Pieces);
        Assert.Equal(score + 2 * 5, Score);
        Assert.Equal((pieces - 5 + LevelManager.instance.RewardHitValuesArray[Stage]).ToString(), Text("Base" + Stage + "/HitText"));
        Assert.True(Parts < parts);
        Assert.False(Find("FireBallBar").activeSelf);
    }

    [Fact]
    public void NearMiss_ScoresTenTimesTheLevelAndShowsTheLabel()
    {
        Start(true, level: 2);
        // Waits for a moment when a ball would pass within 0.25 of a NearMissPart yet more than
        // 0.6 from any Border, then fires for one frame.
        Play(() => Nearest("NearMissPart") < 0.25f && Nearest("Border") > 0.6f, false);
        long score = Score;
        Frame(true);
        string printed = Run("wait 0.5", "show");
        Assert.DoesNotContain("OnGameFinished", printed);
        Assert.Contains("HUD/NearMiss(Clone): Near Miss +20", printed);
        // The ball scores 2, and the rest must be a positive multiple of 20, so more than one near
        // miss in the shot still passes.
        Assert.True(Score - score - 2 >= 20 && (Score - score - 2) % 20 == 0);
        Run("wait 1");
        Assert.Null(Find("NearMiss(Clone)"));
    }

    [Fact]
    public void Gem_CountsDownThenGivesAGemAndDrivesToTheNextStage()
    {
        Start();
        // At hit text "1" the stage is not yet over and no gem is given. Reaching stage 1 gives
        // one gem, on the HUD and in PlayerPrefs.
        Play(() => Text("Base0/HitText") == "1");
        Assert.Equal("0", Text("HUD/Gems"));
        Play(() => Stage == 1);
        Assert.Equal("1", Text("HUD/Gems"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gem"));
        // During the drive, Dot[1] has alpha near 0.502; after 5 s it is 1 and the tank stands at
        // Base1/TankPos.
        Assert.Equal(0.502f, Get<Image>("Dot[1]").color.a, 2);
        Run("wait 5");
        Vector3 tank = Find("Tank").transform.position, spot = Find("Base1/TankPos").transform.position;
        Assert.True(new Vector2(tank.x - spot.x, tank.z - spot.z).magnitude < 0.01f);
        Assert.Equal(1, Get<Image>("Dot[1]").color.a);
        Assert.Equal(LevelManager.instance.HitValuesArray[1], Pieces);
        Assert.Equal((Pieces + 3).ToString(), Text("Base1/HitText"));
        // The rings sit 0.5 below Base1/StackPos.
        Assert.Equal(Find("Base1/StackPos").transform.position - new Vector3(0, 0.5f, 0), RingsManager.instance.transform.position);
        Assert.True(Parts > 0);
    }

    [Fact]
    public void FireBall_AtTheGemLetsTheHoldFireAgain()
    {
        Start(level: 6);
        // Waits for the bar while every piece of the stage has been fired.
        Play(() => Find("FireBallBar").activeSelf && BallsManager.instance.counter == LevelManager.instance.HitValuesArray[Stage]);
        int stage = Stage;
        Run("wait 0.5");
        Assert.Equal(0, Pieces);
        Run("tap FireBallBtn", "wait 0.5");
        // After the fire ball the hit text reads 2, and a further hold moves on to the next stage.
        Assert.Equal("2", Text("Base" + stage + "/HitText"));
        Run("hold 0.5", "wait 0.5");
        Assert.Equal(stage + 1, Stage);
    }

    [Fact]
    public void RewardValue_PassedInOneHitStillStopsTheRings()
    {
        Start();
        Transform ring = Ring;
        // A single BallHit carries one more than the remaining pieces. 0.6 s later the ring is
        // still and below y = -5.
        Run("send HUD BallHit " + (Pieces + 1), "wait 0.6");
        float turned = ring.eulerAngles.y;
        Run("wait 0.1");
        Assert.Equal(turned, ring.eulerAngles.y);
        Assert.True(ring.position.y < -5);
    }

    [Fact]
    public void BossChest_OpensGivesGemsAndClearsTheLevel()
    {
        Start();
        // GemList[2] is the chest, as Start_BuildsTheLevelAndShowsTheMenu checks by name.
        Gem chest = BaseManager.instance.GemList[2].GetComponent<Gem>();
        string printed = Play(() => chest.hitCount == 0);
        Vector3 rest = chest.transform.localPosition;
        printed += Run("wait 0.5", "send Chest(Clone) Hit");
        printed += Play(() => Active("LevelClearScreen"));
        Assert.Equal(rest.y, chest.transform.localPosition.y, 2);
        // The two stage gems plus 5 to 9 from the chest give between 7 and 11.
        Assert.InRange(PlayerPrefs.GetInt("Gem"), 2 + 5, 2 + 9);
        Assert.Equal(PlayerPrefs.GetInt("Gem").ToString(), Text("HUD/Gems"));
        // The door's roll ends at 240 degrees within 1 degree.
        Assert.Equal(0, Mathf.DeltaAngle(240, Find("DoorSkeleton").transform.localEulerAngles.z), 1);
        Assert.True(Get<ParticleSystem>("ConfettiParticle").isPlaying);
        Assert.Contains("AudioSource PlayOneShot LevelClear volume 1", printed);
        Assert.Contains("VoodooSauce.OnGameFinished True " + Score, printed);
        Assert.Contains("Social.ReportScore 1 levels_cleared", printed);
        Assert.Equal("Level 1\nCleared", Text("LevelClearText"));
        Assert.Equal(Score.ToString(), Text("LevelClearScreen/Score"));
        Assert.Equal("Best : " + Score, Text("LevelClearScreen/BestScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void LevelClearScreen_ButtonsStartTheNextLevelInTheMenu()
    {
        Start();
        Play(() => Active("LevelClearScreen"));
        // After level 1 clears, NextLevelBtn opens the menu at level 2. After level 2 clears,
        // MainMenuBtn opens it at level 3. Both show an interstitial.
        string printed = Run("tap NextLevelBtn");
        Assert.False(Active("LevelClearScreen"));
        Assert.True(Active("Menu"));
        Assert.Equal("LEVEL 2", Text("HUD/Level"));
        Assert.Contains("VoodooSauce.ShowInterstitial", printed);
        Run("wait 3", "send PlayBtn OnPointerDown");
        Play(() => Active("LevelClearScreen"));
        printed = Run("tap LevelClearScreen/MainMenuBtn");
        Assert.False(Active("LevelClearScreen"));
        Assert.True(Active("Menu"));
        Assert.Equal("LEVEL 3", Text("HUD/Level"));
        Assert.Contains("VoodooSauce.ShowInterstitial", printed);
    }

    [Fact]
    public void FireBall_WithFewerThanFivePiecesLeftTakesTheRest()
    {
        Start(level: 2);
        Play(() => Find("FireBallBar").activeSelf && Pieces > 5 && StackManager.instance.isStackOut);
        // Fires until the stage's fired count is three short of its total; the 0.4 s wait lets
        // Pieces settle at 3.
        Play(() => BallsManager.instance.counter == LevelManager.instance.HitValuesArray[Stage] - 3);
        Run("wait 0.4");
        long score = Score;
        Assert.Equal(3, Pieces);
        // Waits for a clear way, so the fire ball breaks no part. It takes the last 3 pieces for
        // +6 and ends the stage.
        Play(() => Nearest("Border") > 1f, false);
        int parts = Parts;
        Run("tap FireBallBtn", "wait 1");
        Assert.Equal(0, Pieces);
        Assert.Equal(parts, Parts);
        Assert.False(Find("FireBallBar").activeSelf);
        Assert.Equal(score + 2 * 3, Score);
        Assert.True(Ring.position.y < -5);
        Play(() => Active("LevelClearScreen"));
    }

    [Fact]
    public void SoundAndHapticsOff_SilenceEveryEffectAndVibration()
    {
        Load("game");
        // Sound and haptics are switched off before play; then a clear and a fail both run without
        // PlayOneShot or Vibrate.
        Run("wait 3", "tap SettingsBtn", "tap VolumeBtn", "tap HapticBtn", "send PlayBtn OnPointerDown");
        string printed = Play(() => Active("LevelClearScreen"));
        printed += Run("tap NextLevelBtn", "wait 3", "send PlayBtn OnPointerDown") + Fail();
        Assert.DoesNotContain("PlayOneShot", printed);
        Assert.DoesNotContain("Vibrate", printed);
    }

    [Fact]
    public void V15ab_BossStageHasNoRings()
    {
        Start(true);
        // Under v15ab, the third stage (index 2) starts with no rings and can still be cleared.
        Play(() => Stage == 2 && Pieces > 0);
        Assert.Equal(0, RingsManager.instance.transform.childCount);
        Play(() => Active("LevelClearScreen"));
    }
}

public class FailTests : GameTest
{
    [Fact]
    public void Fail_ShakesStopsTheRingsAndBallsThenShowsTheFailScreen()
    {
        Start();
        string printed = Fail();
        // Fail prints LevelFail at volume 0.7 and a finish with score 0, and turns on the camera
        // shake.
        Assert.Contains("AudioSource PlayOneShot LevelFail volume 0.7", printed);
        Assert.Contains("VoodooSauce.OnGameFinished False 0", printed);
        Assert.True(Get<ShakeEffect>("MainCamera").enabled);
        Transform ring = Ring;
        float turned = ring.eulerAngles.y;
        int fired = BallsManager.instance.counter;
        // During the 0.5 s hold after the fail, the ring does not turn and no ball fires.
        Run("hold 0.5");
        Assert.Equal(turned, ring.eulerAngles.y);
        Assert.Equal(fired, BallsManager.instance.counter);
        // The fail screen is not up 0.5 s after the fail but is up 0.6 s later, without the
        // continue offer.
        Assert.False(Active("LevelFailScreen"));
        Run("wait 0.6");
        Assert.True(Active("LevelFailScreen"));
        Assert.False(Active("CountinueScreen"));
        Run("wait 2");
        // Two seconds on, the last ball lies 1.5 to 2.9 to one side at z = -10.
        Vector3 ball = BallsManager.instance.BallsList[BallsManager.instance.BallsList.Count - 1].transform.localPosition;
        Assert.InRange(Mathf.Abs(ball.x), 1.5f, 2.9f);
        Assert.Equal(-10, ball.z, 2);
    }

    [Fact]
    public void ContinueOffer_WithAVideoGivesTheBallsBackAndTheRingsResume()
    {
        Environment.SetEnvironmentVariable("REWARDED_VIDEO_READY", "1");
        Start();
        int pieces = Pieces;
        // Three pieces are taken before the fail, so the continue must give balls back. After
        // continuing, reaching stage 1 leaves a score of one point per starting piece.
        Play(() => Pieces == pieces - 3);
        Fail();
        Run("wait 1.1");
        Assert.True(Active("CountinueScreen"));
        Assert.False(Active("LevelFailScreen"));
        string printed = Run("tap CountinueBtn");
        Assert.Contains("VoodooSauce.ShowRewardedVideo watched", printed);
        Assert.Contains("VoodooSauce.TrackCustomEvent CountinueBtnPress", printed);
        Assert.False(Active("CountinueScreen"));
        Transform ring = Ring;
        float turned = ring.eulerAngles.y;
        Run("wait 0.1");
        // The ring turns again 0.1 s after continuing.
        Assert.NotEqual(turned, ring.eulerAngles.y);
        Play(() => Stage == 1);
        Assert.Equal(pieces, Score);
    }

    [Fact]
    public void LevelFailScreen_ShowsTheScoreResetsItAndReplaysOrGoesToTheMenu()
    {
        Start();
        Play(() => Score >= 3);
        Fail();
        long score = Score;
        Run("wait 1.1");
        // The fail screen shows the score and best score, saves BestScore as a string and resets
        // GameManager's score to 0.
        Assert.Equal(score.ToString(), Text("LevelFailScreen/Score"));
        Assert.Equal("Best : " + score, Text("LevelFailScreen/BestScore"));
        Assert.Equal(score.ToString(), PlayerPrefs.GetString("BestScore"));
        Assert.Equal(0, GameManager.instance.score);
        // Replay shows an interstitial and restarts without the menu, with the HUD score at 0.
        string printed = Run("tap ReplayBtn");
        Assert.Contains("VoodooSauce.ShowInterstitial", printed);
        Assert.False(Active("LevelFailScreen"));
        Assert.False(Active("Menu"));
        Assert.Equal("0", Text("HUD/Score"));
        Run("wait 3");
        Play(() => Score > 0);
        Fail();
        Run("wait 1.1");
        printed = Run("tap LevelFailScreen/MainMenuBtn");
        Assert.False(Active("LevelFailScreen"));
        Assert.True(Active("Menu"));
        Assert.Contains("VoodooSauce.ShowInterstitial", printed);
        Assert.Contains("VoodooSauce.ShowCrossPromo", printed);
    }

    [Fact]
    public void ContinueOffer_ClosesToTheFailScreenAtZeroOrWithoutAVideo()
    {
        Environment.SetEnvironmentVariable("REWARDED_VIDEO_READY", "1");
        Start();
        Fail();
        // At about 10.9 s after the fail the offer is still up with its fill almost empty; 0.3 s
        // later it has closed to the fail screen.
        Run("wait 1.1", "wait 9.8");
        Assert.True(Active("CountinueScreen"));
        Assert.InRange(Get<Image>("CircleFill").fillAmount, 0.001f, 0.03f);
        Run("wait 0.3");
        Assert.False(Active("CountinueScreen"));
        Assert.True(Active("LevelFailScreen"));

        Run("tap ReplayBtn", "wait 3");
        Fail();
        Run("wait 1.1");
        // Cleared before the tap, so ShowRewardedVideo answers "not ready" and the offer closes to
        // the fail screen.
        Environment.SetEnvironmentVariable("REWARDED_VIDEO_READY", null);
        string printed = Run("tap CountinueBtn");
        Assert.Contains("VoodooSauce.ShowRewardedVideo not ready", printed);
        Assert.False(Active("CountinueScreen"));
        Assert.True(Active("LevelFailScreen"));
    }

    [Fact]
    public void BestScore_KeptWhenALowerScoreFollows()
    {
        // A stored best of 1000 outlasts both a level clear and a fail with lower scores.
        PlayerPrefs.SetString("BestScore", "1000");
        Start();
        Play(() => Active("LevelClearScreen"));
        Assert.Equal("Best : 1000", Text("LevelClearScreen/BestScore"));
        Run("tap NextLevelBtn", "wait 3", "send PlayBtn OnPointerDown");
        Fail();
        Run("wait 1.1");
        Assert.Equal("Best : 1000", Text("LevelFailScreen/BestScore"));
        Assert.Equal("1000", PlayerPrefs.GetString("BestScore"));
    }

    [Fact]
    public void SecondFail_WhileTheGateIsClosedIsIgnored()
    {
        Start();
        Play(() => Stage == 1);
        // A LevelFail sent just after reaching stage 1 prints no finish and shows no fail screen.
        Assert.DoesNotContain("OnGameFinished", Run("send GameManager LevelFail", "wait 1.5"));
        Assert.False(Active("LevelFailScreen"));
        Run("wait 3");
        Fail();
        // A LevelFail after a real fail prints no second finish.
        Assert.DoesNotContain("OnGameFinished", Run("send GameManager LevelFail", "wait 1.1"));
        Assert.True(Active("LevelFailScreen"));
    }

    [Fact]
    public void V15abFail_BallsReturnToTheTankWhichBlowsUpAndComesBackOnContinue()
    {
        Environment.SetEnvironmentVariable("REWARDED_VIDEO_READY", "1");
        Start(true);
        Fail();
        Run("wait 1");
        // Under v15ab, 1 s after the fail the tank mesh is hidden and the destroy particle plays.
        // The continue offer appears by 2.1 s, and continuing restores the tank.
        Assert.False(Active("TankMesh"));
        Assert.True(Get<ParticleSystem>("DestroyTankParticle").isPlaying);
        Assert.False(Active("CountinueScreen"));
        Run("wait 1.1");
        Assert.True(Active("CountinueScreen"));
        Run("tap CountinueBtn");
        Assert.True(Active("TankMesh"));
        Assert.False(Get<ParticleSystem>("DestroyTankParticle").isPlaying);
    }
}
