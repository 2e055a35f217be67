/*
 * Builds the queue of balls for a pattern and fires them while the screen is held. Update runs
 * GetInput only while input is started, and counter marks the next ball in BallsList. RemoveBalls
 * advances the same counter, so balls used up by a fire ball are skipped in order. Holding also
 * fills a bar; once full, it enables a fire-ball button. FireBtnClick launches one fire ball and
 * stops input until that ball's contact restarts it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BallsManager : MonoBehaviour
{
    public GameObject dotPrefab;
    public static BallsManager instance;
    public List<GameObject> BallsList = new List<GameObject>();
    /// <summary>
    /// Index of the next ball to fire or remove. It only grows, apart from resets in GenerateBalls
    /// and GenerateBalls_Continue.
    /// </summary>
    public int counter;

    /// <summary>
    /// Swapping this delegate between GetInput and null turns input handling on and off.
    /// </summary>
    delegate void ThisUpdate();
    ThisUpdate thisUpdate;

    /// <summary>
    /// Counted in frames, not seconds, since GetInput lowers it by one per Update.
    /// </summary>
    private float timer;

    public Image BarImage;
    float barCounter;

    public Image FireBallBtnImage;
    public Text PercentageText;

    /// <summary>
    /// Balls fired in the current hold, passed to each ball for its pitch and reset when the hold
    /// ends.
    /// </summary>
    public int perfectCount;

    float fireRateDecrease;

    bool isPrevEnable;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void GenerateBalls()
    {
        ClearBalls();

        counter = 0;

        perfectCount = 0;

        // Balls per pattern are its hit value plus its reward hit value, e.g. 10 + 3 gives 13.
        int hitCount = LevelManager.instance.HitValuesArray[LevelManager.instance.currentPatternNo]
            + LevelManager.instance.RewardHitValuesArray[LevelManager.instance.currentPatternNo];

        for (int i = 0; i < hitCount; i++)
        {
            GameObject _ball = Instantiate(dotPrefab);
            _ball.transform.parent = transform;
            // Waiting balls sit at local (0, -50, -10) until Fire puts them at local zero.
            _ball.transform.localPosition = new Vector3(0, -50, -10);
            BallsList.Add(_ball);
        }

        if (GameManager.instance.isV15AB)
        {
            fireRateDecrease = 5f;
        }
        else
        {
            fireRateDecrease = 4f;
        }
    }

    public void GenerateBalls_Continue()
    {
        // Destroy is deferred to the end of the frame, so child indices stay stable during this
        // loop.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.layer != 8)
            {
                BallsList.Remove(transform.GetChild(i).gameObject);
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        int hitCount = HUD_Manager.instance.GetHitCount();
        // The counter is moved to the end of what is left of the list, so that the newly made
        // balls are the ones fired next.
        counter = BallsList.Count;

        for (int i = 0; i < hitCount; i++)
        {
            GameObject _ball = Instantiate(dotPrefab);
            _ball.transform.parent = transform;
            _ball.transform.localPosition = new Vector3(0, 0, -10);
            BallsList.Add(_ball);
        }
    }

    public void RemoveBalls(int _numberOfBalls)
    {
        // No bounds check: callers must keep counter plus the count within BallsList.
        for (int i = 0; i < _numberOfBalls; i++)
        {
            Destroy(BallsList[counter]);
            counter++;
        }
    }

    public void ClearBalls()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        BallsList.Clear();
    }

    public void StartInput()
    {
        thisUpdate = GetInput;
    }

    public void StopInput()
    {
        thisUpdate = null;
    }

    public void StopAllBalls()
    {
        for (int i = 0; i < BallsList.Count; i++)
        {
            if (BallsList[i])
            {
                BallsList[i].GetComponent<BallElement>().StopBall();
            }
        }
    }

    void Update()
    {
        if (thisUpdate != null)
        {
            thisUpdate();
        }
    }

    void GetInput()
    {
        timer -= 1;

        if (Input.GetMouseButton(0))
        {
            // Touches over UI are skipped, so pressing the fire button neither charges the bar nor
            // fires.
            if ((Input.touchCount > 0) && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
            {
                print("In over GUI ");
                return;
            }

            // The bar fills 0.01 per held frame, so 100 frames fill it. On release it drains
            // 0.0033 per frame, about 300 frames from full, unless it is already full.
            barCounter += 0.01f;
            if (barCounter >= 1)
            {
                ActivateFireBtn(true);
            }

            BarImage.fillAmount = barCounter;
            PercentageText.text = Mathf.FloorToInt(BarImage.fillAmount * 100).ToString() + "%";

            // With isV15AB, the gap shrinks by 0.1 per shot from 4.9 to a floor of 3 frames.
            // Otherwise it stays 4.
            if (timer <= 0)
            {
                if (GameManager.instance.isV15AB)
                {
                    fireRateDecrease -= 0.1f;
                    if (fireRateDecrease < 3)
                    {
                        fireRateDecrease = 3;
                    }
                }
                else
                {
                    fireRateDecrease = 4;
                }

                timer = fireRateDecrease;

                if (counter < BallsList.Count)
                {
                    BallsList[counter].GetComponent<BallElement>().Fire(perfectCount);
                    counter++;
                    TankAnimation.instance.TankAnim_Start();
                    perfectCount++;
                }
            }
        }
        else
        {
            // A full bar stays full after release until FireBtnClick or ResetBar empties it.
            if (barCounter < 1)
            {
                barCounter -= 0.0033f;
                if (barCounter < 0)
                {
                    barCounter = 0;
                }

                BarImage.fillAmount = barCounter;
                PercentageText.text = Mathf.FloorToInt(BarImage.fillAmount * 100).ToString() + "%";
            }

            if (GameManager.instance.isV15AB)
            {
                fireRateDecrease = 5;
            }

            perfectCount = 0;
        }
    }

    public void FireBtnClick()
    {
        // Delegates compare equal by target and method, so this tests whether GetInput is the
        // current handler. Clicks while input is stopped are ignored.
        if (thisUpdate != new ThisUpdate(GetInput))
        {
            return;
        }

        if (barCounter < 1)
        {
            return;
        }

        if (counter < BallsList.Count)
        {
            barCounter = 0;
            // The flag is set before Fire so that Fire applies the wider fire-ball collider.
            BallsList[counter].GetComponent<BallElement>().isFireBall = true;
            Particles_Manager.instance.PlayFireBallParticle(BallsList[counter].transform);
            BallsList[counter].GetComponent<BallElement>().Fire(perfectCount);
            counter++;
            TankAnimation.instance.TankAnim_Start();

            StopInput();
        }

    }

    public void DeactivateFireBtn()
    {
        ActivateFireBtn(false);
    }

    public void ResetBar()
    {
        barCounter = 0;
        BarImage.fillAmount = barCounter;
        PercentageText.text = Mathf.FloorToInt(BarImage.fillAmount * 100).ToString() + "%";
    }

    public void ActivateFireBtn(bool _isEnable)
    {
        // Repeated calls with the same state return early, so the pulse is not restarted every
        // frame while the bar stays full.
        if (isPrevEnable == _isEnable)
            return;

        isPrevEnable = _isEnable;

        HUD_Manager.instance.SetFireBallBarObj(_isEnable);

        // Scale is reset to one so a disabled button does not stay at its mid-pulse size.
        FireBallBtnImage.transform.localScale = Vector3.one;
        FireBallBtnImage.transform.DOKill();

        if (_isEnable)
        {
            // Loops of -1 with Yoyo pulse between 1 and 1.2 every 0.4 s until the next change
            // kills the tween.
            FireBallBtnImage.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
