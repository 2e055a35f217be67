using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    // Start is called before the first frame update
    void Start()
    {
        // Set general options
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Tween the position of the cube with DOMove
        cubeA.DOMove(new Vector3(-2, 2, 0), 1, false)
             .SetRelative()
             .SetLoops(-1, LoopType.Yoyo);

        // Tween the position of the cube with DOTween.To
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
               .SetRelative()
               .SetLoops(-1, LoopType.Yoyo);
    }

}
