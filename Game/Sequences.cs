/*
 * Runs a DOTween sequence on target: it rises 2 while turning, then flattens Y to 0.2, with a
 * relative X move of 4 spanning both steps, played 4 times as a yoyo.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.Append(target.DOMoveY(2, 1, false))
                .Join(target.DORotate(new Vector3(0, 135, 0), 1))
                .Append(target.DOScaleY(0.2f, 1))
                .Insert(0, target.DOMoveX(4, sequence.Duration(true), false).SetRelative())
                .SetLoops(4, LoopType.Yoyo);
    }
}
