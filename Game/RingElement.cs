using UnityEngine;
using DG.Tweening;

/// <summary>
/// A ring of the current stage: turns in the patterns of RotateRing_Editor, rises into place when
/// built and sinks below the balls' path once the tower's pieces are gone.
/// </summary>
public class RingElement : RotateRing_Editor
{
    /// <summary>
    /// How far below its place a ring starts, and how far it sinks.
    /// </summary>
    float depth = 3f;

    public void GoUp()
    {
        Vector3 _pos = transform.localPosition;
        transform.localPosition = _pos - new Vector3(0, depth, 0);
        transform.DOLocalMove(_pos, 0.5f).SetEase(Ease.OutBack);
    }

    public void GoDown()
    {
        transform.DOLocalMove(transform.localPosition - new Vector3(0, depth, 0), 0.5f).SetEase(Ease.InSine);
    }
}
