/*
 * Owns the level HUD. It places one dot per sub-level and tracks the hits still needed in the
 * current sub-level, writing them on that base's label. SetHitCountValues loads the count, and
 * BallHit lowers it and halts the rings once it passes the reward threshold. It also shows the gem
 * and score totals, slides the fire-ball bar and spawns near-miss popups.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HUD_Manager : MonoBehaviour
{
    public static HUD_Manager instance;

    public Text LevelNumberText;

    /// <summary>
    /// Hits left in this sub-level, reward hits included.
    /// </summary>
    int hitCount;
    int rewardHitCount;

    public Text scoreText;

    public Text gemText;

    public List<GameObject> DotsList;

    public GameObject FireBallBarObj;
    Vector3 DefaultPosFireBallBtn;

    public GameObject NearMissPrefab;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        DefaultPosFireBallBtn = FireBallBarObj.transform.localPosition;
    }

    public void CreateDots()
    {

        float distBetweenDots = 15;
        float startPos = 0;

        if (LevelManager.instance.subLevelCount % 2 != 0)
        {
            int _counter = LevelManager.instance.subLevelCount / 2;
            // Odd counts center the middle dot on 0: 5 sub-levels give -30, -15, 0, 15, 30.
            startPos = -_counter * distBetweenDots;
        }
        else
        {
            int _counter = LevelManager.instance.subLevelCount / 2;
            // Even counts straddle 0 by half a gap: 4 sub-levels give -22.5, -7.5, 7.5, 22.5.
            startPos = (distBetweenDots / 2) - (_counter * distBetweenDots);
        }

        for (int i = 0; i < DotsList.Count; i++)
        {
            if (i < LevelManager.instance.subLevelCount)
            {
                DotsList[i].transform.localPosition = new Vector3(startPos + (i * distBetweenDots), 0, 0);
                // This also resets each used base's label, so BaseArray must hold at least
                // subLevelCount entries.
                BaseManager.instance.BaseArray[i].HitText.text = "0";
            }
            else
            {
                DotsList[i].transform.localPosition = new Vector3(2048, 0, 0);
            }
        }

        UpdateGemText();
    }


    public void SetHitCountValues()
    {

        for (int i = 0; i < LevelManager.instance.subLevelCount; i++)
        {
            // Dots up to and including the current sub-level are opaque; later ones get alpha 128.
            if (i <= LevelManager.instance.currentPatternNo)
            {
                DotsList[i].GetComponent<Image>().color = ColorManager.instance.CurrentColorObj.UIColor1;
            }
            else
            {
                Color32 _tempColor = ColorManager.instance.CurrentColorObj.UIColor1;
                _tempColor.a = 128;
                DotsList[i].GetComponent<Image>().color = _tempColor;
            }
        }

        hitCount = LevelManager.instance.HitValuesArray[LevelManager.instance.currentPatternNo];
        rewardHitCount = LevelManager.instance.RewardHitValuesArray[LevelManager.instance.currentPatternNo];

        // The count includes the reward hits: 20 base hits and 5 reward hits give 25.
        hitCount += rewardHitCount;

        LevelNumberText.text = "LEVEL " + PlayerPrefs.GetInt("CurrentLevel", 1).ToString();

    }

    public void BallHit(int _decreaseNumber)
    {
        hitCount -= _decreaseNumber;
        UpdateHitText();

        // The rings stop on the hit that reaches the reward value, or jumps from above it to below.
        if (hitCount <= rewardHitCount && hitCount + _decreaseNumber > rewardHitCount)
        {
            // With a reward of 5, a hit taking 8 to 4 stops the rings; a later hit from 4 to 2
            // does not, because 4 was not above 5.
            GameManager.instance.StopRings();
        }
    }

    public int GetHitCount()
    {
        return hitCount;
    }

    public void UpdateHitText()
    {
        BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].HitText.text = hitCount.ToString();
    }

    public void UpdateScoreText()
    {
        scoreText.text = GameManager.instance.score.ToString();
    }

    public void UpdateGemText()
    {
        gemText.text = PlayerPrefs.GetInt("Gem", 0).ToString();
    }

    int hitAnimCounter;
    int finalHitNum;

    public void StartHitLabelAnim(int _tempHitNumb)
    {

        hitAnimCounter = 0;
        // The label counts up from 0 to the current hit total.
        finalHitNum = hitCount;

        SetHitTextAnim();

    }


    void SetHitTextAnim()
    {
        BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].HitText.text = hitAnimCounter.ToString();

        if (hitAnimCounter < finalHitNum)
        {
            hitAnimCounter++;
            // Steps of 2/finalHitNum s make the count-up last about 2 s, so 25 hits step every
            // 0.08 s; a total of 0 shows 0 at once and never divides.
            Invoke("SetHitTextAnim", 2f / finalHitNum);
        }

    }


    public void SetFireBallBarObj(bool _isEnable)
    {
        Vector3[] posArray = new Vector3[2];

        posArray[0] = DefaultPosFireBallBtn + new Vector3(66, 0, 0);
        posArray[1] = DefaultPosFireBallBtn;

        FireBallBarObj.transform.DOKill();

        // Showing slides the bar 66 units right of its rest position, and hiding slides it back
        // and deactivates it at the end. The earlier DOKill stops any slide still running the
        // other way.
        if (_isEnable)
        {
            FireBallBarObj.SetActive(_isEnable);

            posArray[0] = DefaultPosFireBallBtn;
            posArray[1] = DefaultPosFireBallBtn + new Vector3(66, 0, 0);

            FireBallBarObj.transform.localPosition = posArray[0];
            FireBallBarObj.transform.DOLocalMove(posArray[1], 0.3f).SetEase(Ease.InOutSine);
        }
        else
        {
            FireBallBarObj.transform.localPosition = posArray[0];

            FireBallBarObj.transform.DOLocalMove(posArray[1], 0.3f).SetEase(Ease.InOutSine).OnComplete(DisableFireBallBtn);
        }

    }

    void DisableFireBallBtn()
    {
        FireBallBarObj.SetActive(false);
    }



    public void GenerateNearMissObj(Vector3 _pos, int _score)
    {
        GameObject _nearObj = Instantiate(NearMissPrefab);
        _nearObj.transform.SetParent(transform);
        // SetParent keeps the world transform, so local position and scale are reset to a fixed
        // spot 80 units up and to unit scale.
        _nearObj.transform.localPosition = new Vector3(0, 80,0);
        _nearObj.transform.localScale = Vector3.one;

        _nearObj.GetComponent<NearMissEffect>().SetText(_score);

    }



}
