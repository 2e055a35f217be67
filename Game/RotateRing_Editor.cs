/*
 * Spins this object around its local Y axis with DOTween in one of fifteen pattern variants.
 * StartRotatation picks a pattern index from a difficulty pool and lets the saved level override
 * it. It then maps the index to a duration multiplier and a numeric suffix, and invokes the
 * RotateType method with that suffix by name. The duration and rotateDir fields are shared state
 * read by every RotateType method, so they are set before the invoke. Single patterns loop inside
 * DOTween, while paired patterns restart each other through OnComplete until the tweens are
 * killed.
 */
using UnityEngine;
using DG.Tweening;

public class RotateRing_Editor : MonoBehaviour
{
    /// <summary>
    /// Pools of pattern indices (0 to 14), one per difficulty, filled by SetArrays; a random entry
    /// becomes the switch case in StartRotatation.
    /// </summary>
    int[] intialArray;
    int[] EasyArray;
    int[] MidiumArray;
    int[] HardArray;
    int[] ExpertArray;

    /// <summary>
    /// Seconds per tween step once StartRotatation has scaled it; the shorter steps of the paired
    /// patterns use duration / 1.8.
    /// </summary>
    float duration = 1;
    /// <summary>
    /// Either +1 or -1; every angle is multiplied by it, so any pattern can run in either
    /// direction.
    /// </summary>
    int rotateDir = 1;
	void Start () {

	}

    /// <summary>
    /// Kills every tween on this transform without jumping it to its end value, so no OnComplete
    /// fires and paired chains stop.
    /// </summary>
    public void StopRotation()
    {
        transform.DOKill(false);
    }

    /// <summary>
    /// Pauses all tweens targeting this transform; UnpauseRotation resumes them from where they
    /// stopped, even mid-step.
    /// </summary>
    public void PauseRotation()
    {
        transform.DOPause();
    }

    public void UnpauseRotation()
    {
        transform.DOPlay();
    }

    /// <summary>
    /// Rebuilt on each StartRotatation call. The pools differ only in which cases they allow: Easy
    /// leaves out 4, and Expert leaves out 0.
    /// </summary>
    void SetArrays()
    {
        intialArray = new int[] { 0 };
        EasyArray = new int[] { 0,1,2,3,5,6 };
        MidiumArray = new int[] { 0,1,2,3,5,6,7 };
        HardArray = new int[] { 0,1,2,3,4,5,6,7,8,9,10,11 };
        ExpertArray = new int[] { 1,2,3,4,5,6,7,8,9,10,11,12,13,14 }; 
    }

    /// <summary>
    /// _type selects a pool (0 to 4) and _duration is a base value, multiplied per pattern and then
    /// divided by 100; any _type outside 0 to 4 leaves type at 0.
    /// </summary>
    public void StartRotatation(int _type, int _duration)
    {
        SetArrays();
        int type = 0;
        if (_type == 0)
        {
            type = intialArray[Random.Range(0, intialArray.Length)];
        }
        if (_type == 1)
        {
            type = EasyArray[Random.Range(0, EasyArray.Length)];
        }
        if (_type == 2)
        {
            type = MidiumArray[Random.Range(0, MidiumArray.Length)];
        }
        if (_type == 3)
        {
            type = HardArray[Random.Range(0, HardArray.Length)];
        }
        if (_type == 4)
        {
            type = ExpertArray[Random.Range(0, ExpertArray.Length)];
        }

        // The saved level overrides the pool. Level 1 or lower (the default when nothing is saved)
        // always uses pattern 0. Level 2 picks 0, 1 or 2, because the integer Random.Range
        // excludes its upper bound. Only level 3 and up use the chosen pool.
        int level  = PlayerPrefs.GetInt("CurrentLevel",1);
        if (level <=1)
        {
            type = 0;
        }
        else if (level < 3)
        {
            type = Random.Range(0, 3);
        }

        // Each case sets the time scale for its pattern and reuses _type as the RotateType suffix,
        // which must match a method name below for Invoke to reach it.
        switch (type)
        {
            case 0:
                duration = _duration;
                _type = 11;
                break;
            case 1:
                duration = _duration * 1.5f;
                _type = 21;
                break;
            case 2:
                duration = _duration * 3.2f;
                _type = 22;
                break;
            case 3:
                duration = _duration * 0.81f;
                _type = 31;
                break;
            case 4:
                duration = _duration * 0.32f;
                _type = 32;
                break;
            case 5:
                duration = _duration * 0.64f;
                _type = 33;
                break;
            case 6:
                duration = _duration * 1.22f;
                _type = 34;
                break;
            case 7:
                duration = _duration * 2.25f;
                _type = 35;
                break;
            case 8:
                duration = _duration * 0.7f;
                _type = 41;
                break;
            case 9:
                duration = _duration * 0.64f;
                _type = 42;
                break;
            case 10:
                duration = _duration * 1.25f;
                _type = 43;
                break;
            case 11:
                duration = _duration * 1.25f;
                _type = 44;
                break;
            case 12:
                duration = _duration * 0.64f;
                _type = 45;
                break;
            case 13:
                duration = _duration * 1.25f;
                _type = 46;
                break;
            case 14:
                duration = _duration * 1.25f;
                _type = 47;
                break;
        }

        // Random.Range(0, 2) yields 0 or 1, giving each direction an even chance.
        rotateDir = Random.Range(0, 2) == 0 ? 1 : -1;
        

        // Example: _duration 100 with case 1 gives 100 * 1.5 = 150, then 1.5 seconds per tween.
        duration = duration * 0.01f;

        // Reset first so every pattern starts from the same orientation, since each RotateType
        // adds its angle to the current localEulerAngles.
        transform.localEulerAngles = Vector3.zero ;

        // Calls the pattern by name with zero delay; for example, case 3 gives "RotateType31".
        Invoke("RotateType" + _type.ToString(),0);

    }

  
    /// <summary>
    /// Continuous linear spin, one full turn per duration. FastBeyond360 takes the 360 degree
    /// target literally instead of as no change, and Restart repeats it forever.
    /// </summary>
    public void RotateType11()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 360 * rotateDir, 0), duration,RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }
    /// <summary>
    /// Swings a full turn out and back forever with Yoyo, easing at both ends.
    /// </summary>
    public void RotateType21()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 360 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }
    /// <summary>
    /// Same as 21 but with two turns each way.
    /// </summary>
    public void RotateType22()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 720 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Incremental loops add the same step again each loop, so the ring keeps advancing 270 degrees
    /// per duration, slowing at each step boundary because of InOutSine.
    /// </summary>
    public void RotateType31()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 270 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Incremental);
    }
    /// <summary>
    /// Types 32 to 35 repeat 31 with steps of 90, 180, 360 and 720 degrees.
    /// </summary>
    public void RotateType32()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 90 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Incremental);
    }
    public void RotateType33()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 180 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Incremental);
    }
    public void RotateType34()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 360 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Incremental);
    }
    public void RotateType35()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 720 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Incremental);
    }
    /// <summary>
    /// Two-step ping-pong: 41 turns 180 forward and its OnComplete starts 41_1, which turns 90 back
    /// in duration / 1.8. That step's OnComplete starts 41 again, netting 90 degrees per cycle
    /// forever. Each step reads localEulerAngles when it starts, so the angles stack.
    /// </summary>
    public void RotateType41()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 180 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType41_1);
    }
    public void RotateType41_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles - new Vector3(0, 90 * rotateDir, 0), duration / 1.8f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType41);
    }
    /// <summary>
    /// SetLoops(2, Yoyo) goes 90 out and back, and OnComplete fires only after both loops, so the
    /// 180 degree step in 42_1 carries the whole net advance.
    /// </summary>
    public void RotateType42()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 90 * rotateDir, 0), duration / 1.8f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType42_1).SetLoops(2, LoopType.Yoyo);
    }
    public void RotateType42_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 180 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType42);
    }
    /// <summary>
    /// Full turn forward, then half a turn back: a net 180 degrees per cycle. Type 44 uses the same
    /// angles and timing.
    /// </summary>
    public void RotateType43()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 360 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType43_1);
    }
    public void RotateType43_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles - new Vector3(0, 180 * rotateDir, 0), duration / 1.8f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType43);
    }
    public void RotateType44()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 360 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType44_1);
    }
    public void RotateType44_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles - new Vector3(0, 180 * rotateDir, 0), duration / 1.8f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType44);
    }
    /// <summary>
    /// Same step angles as 41; only the duration multiplier chosen in the switch differs.
    /// </summary>
    public void RotateType45()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 180 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType45_1);
    }
    public void RotateType45_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles - new Vector3(0, 90 * rotateDir, 0), duration / 1.8f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType45);
    }
    /// <summary>
    /// A full turn forward, then a full turn back at the same speed, so the net rotation per cycle
    /// is zero.
    /// </summary>
    public void RotateType46()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 360 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType46_1);
    }
    public void RotateType46_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles - new Vector3(0, 360 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType46);
    }
    /// <summary>
    /// Starts with a quick 90 degree step backwards, then turns 450 forwards, netting one full turn
    /// per cycle.
    /// </summary>
    public void RotateType47()
    {
        transform.DOLocalRotate(transform.localEulerAngles - new Vector3(0, 90 * rotateDir, 0), duration / 1.8f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType47_1);
    }
    public void RotateType47_1()
    {
        transform.DOLocalRotate(transform.localEulerAngles + new Vector3(0, 450 * rotateDir, 0), duration, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).OnComplete(RotateType47);
    }
}
