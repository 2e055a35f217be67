/*
 * Holds one base's scene references, set in the Inspector and read by managers such as
 * BaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Base : MonoBehaviour {

    public Transform TankPos;
    public Transform StackPos;
    public Transform MiddlePos;
    public Transform StaticCollider;
    public Text HitText;
    public Text BossLevelText;
    public Transform[] ConfettiParticlePos;
}
