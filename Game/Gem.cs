/*
 * Handles a hit target that is either a gem or a chest. Each Hit counts hitCount down and plays a
 * particle. At zero, a gem adds one saved gem, destroys itself and reports a sub-level clear. A
 * chest instead spins, rises, drops and opens its door, then awards gems and reports the clear
 * about 1.3 s after opening. Start needs the current theme already chosen.
 */
using UnityEngine;
using DG.Tweening;
public class Gem : MonoBehaviour
{
    public bool isGem;

    public GameObject DoorSkeleton;
    public GameObject DoorMiddle;
    public GameObject DoorInside;

    public GameObject BodySkeleton;
    public GameObject BodyMiddle;

    public int hitCount;

    Vector3 defaultPos;
    Vector3 UpperPos;


    public GameObject[] GemsForAnimArray;

    /// <summary>
    /// This is the chest-only copy of the theme's StackArray with alpha 200, and colorCounter walks
    /// it one entry per hit.
    /// </summary>
    Color32[] particleColorArray;
    int colorCounter = 0;

    void Start()
    {
        SetAnimPos();

        if (!isGem)
        {
            particleColorArray = new Color32[ColorManager.instance.CurrentColorObj.StackArray.Length];
            for (int i = 0; i < particleColorArray.Length; i++)
            {
                particleColorArray[i] = ColorManager.instance.CurrentColorObj.StackArray[i];
                particleColorArray[i].a = 200;
            }
        }
    }

    public void SetAnimPos()
    {
        defaultPos = transform.localPosition;
        UpperPos = defaultPos + new Vector3(0, 0.5f, 0);
    }

    /// <summary>
    /// Entry 0 goes to both skeleton parts and entry 1 to the middle and inside parts, so chests
    /// need at least two materials; gems ignore the call.
    /// </summary>
    public void AssignMat(Material[] _matArray)
    {
        if (!isGem)
        {
            DoorSkeleton.GetComponent<MeshRenderer>().material = _matArray[0];
            DoorMiddle.GetComponent<MeshRenderer>().material = _matArray[1];
            DoorInside.GetComponent<MeshRenderer>().material = _matArray[1];

            BodySkeleton.GetComponent<MeshRenderer>().material = _matArray[0];
            BodyMiddle.GetComponent<MeshRenderer>().material = _matArray[1];
        }
    }

    public void Hit()
    {

        // Every hit counts down; reaching zero finishes the object once, whether it is a gem or a
        // chest.
        hitCount--;

        if (!isGem)
        {
            Particles_Manager.instance.Play_RightHit_Particle(Particles_Manager.instance.CubeParticleRef.GetComponent<MeshFilter>().sharedMesh, particleColorArray[colorCounter], transform.eulerAngles.y, new Vector3(transform.position.x, -1.2f, transform.position.z), new Vector3(2.1f, 2.1f, 2.1f));

            // Colors wrap around: with three entries, successive hits use 0, 1, 2, 0.
            colorCounter++;
            if (colorCounter >= particleColorArray.Length)
            {
                colorCounter = 0;
            }
        }
        else
        {
            Particles_Manager.instance.Play_RightHit_Particle(GetComponent<MeshFilter>().sharedMesh, Color.cyan, transform.eulerAngles.y, transform.position, transform.localScale);
        }

        if (hitCount == 0)
        {
            StackManager.instance.StopRotation();

            if (isGem)
            {
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem", 0) + 1);
                HUD_Manager.instance.UpdateGemText();

                // Destroy takes effect at the end of the frame, so the clear report on the next
                // line still runs.
                Destroy(gameObject);
                SentForLevelClear();

            }
            else
            {
                StartRotating();
            }



        }


    }

    void StartPosAnim()
    {

        transform.DOKill();

        transform.localPosition = defaultPos;

        // Bobs 0.5 units above the position captured by SetAnimPos, one second each way, forever.
        transform.DOLocalMove(UpperPos, 1f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

    }

    void StartRotating()
    {
        // Id 50 is a shared tag, so this stops every tween with that id on any object, including
        // an earlier spin.
        DOTween.Kill(50);

        transform.localEulerAngles = Vector3.zero;

        // 1695 degrees is about 4.7 turns over 1.5 s.
        transform.DOLocalRotate(new Vector3(0, 1695, 0), 1.5f, RotateMode.FastBeyond360).SetEase(Ease.InSine).SetId(50);

        // The 2.5-unit rise ends 0.03 s before the spin does; a 0.05 s drop of the same distance
        // then leads into OpenDoor.
        transform.DOLocalMove(transform.localPosition + new Vector3(0, 2.5f, 0), 1.47f).SetEase(Ease.InSine).OnComplete(BackToNormalPos);
    }

    void BackToNormalPos()
    {

        transform.DOLocalMove(transform.localPosition - new Vector3(0, 2.5f, 0), .05f).SetEase(Ease.InSine).OnComplete(OpenDoor);
    }

    void OpenDoor()
    {
        CustomHaptic.instance.Trigger_Heavy();
        ShakeEffect.instance.EnableLiteShake();
        DoorSkeleton.transform.DOLocalRotate(new Vector3(0, 0, 240), 0.5f).SetEase(Ease.OutSine);
        // StartGemAnim runs 0.3 s into the 0.5 s door swing.
        Invoke("StartGemAnim", 0.3f);
    }

    void StartGemAnim()
    {

        GemsForAnimArray[0].transform.parent.gameObject.SetActive(false);
        // Random.Range with ints excludes the upper bound, so a chest awards 5 to 9 gems.
        PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem", 0) + Random.Range(5, 10));
        HUD_Manager.instance.UpdateGemText();

        Invoke("SentForLevelClear", 1f);
        GetComponent<BoxCollider>().enabled = false;


        Particles_Manager.instance.Play_DiamondCollect(transform.position + new Vector3(0, 1, 0));

        Particles_Manager.instance.Play_ConfettiParticles(BaseManager.instance.BaseArray[LevelManager.instance.currentPatternNo].ConfettiParticlePos);

        AudioManager.instance.PlayLevelClearSound();
    }

    void SentForLevelClear()
    {
        GameManager.instance.SubLevelClear();
    }



}
