/*
 * Plays a two-step scale pulse and then clears ring parts. The object shrinks from 0.64 to 0.1
 * over 0.5 s, snaps back in 0.07 s, and then calls RingsManager.ClearParts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BaseCircleAnimation : MonoBehaviour
{
    public static BaseCircleAnimation instance;

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ScaleAnimation()
    {
        // Killing first makes a new call restart the pulse, and the earlier chain never reaches
        // ClearParts.
        transform.DOKill();
        transform.localScale = new Vector3(0.64f, 0.64f, 1);

        transform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.5f).SetEase(Ease.OutSine).
            OnComplete(() =>
            {
                ScaleAnimation1();
            });
    }

    void ScaleAnimation1()
    {
        transform.DOKill();
        transform.localScale = new Vector3(0.1f, 0.1f, 1);

        transform.DOScale(new Vector3(0.64f, 0.64f, 1), 0.07f).SetEase(Ease.InOutSine).
           OnComplete(() =>
           {
               AnimComplete();
           });

    }

    void AnimComplete()
    {
        RingsManager.instance.ClearParts();
    }
}
