/*
 * Holds one scene-wide set of particle effects that callers reach through the static instance.
 * Most effects are single systems that each call moves to a point and replays, so a second call
 * before one finishes moves that same system. Only the fireball flame is a fresh copy per call,
 * parented to the ball it follows.
 */
using UnityEngine;

/// <summary>
/// Places and plays the scene's particle effects where the game asks for them.
/// </summary>
public class Particles_Manager : MonoBehaviour
{
    public static Particles_Manager instance;

    public GameObject CubeParticleRef;

    public ParticleSystem RightHitParticle;
    public GameObject FireBallParticlePrefab;
    public ParticleSystem DiamondCollectParticle;
    public ParticleSystem[] ConfettiParticles;
    public ParticleSystem DestroyTankParticle;

    void Awake()
    {
        // Only the first instance registers; a later one is left out of the static field.
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The one hit effect takes the hit piece's mesh, colour, yaw, position and scale, so it
    /// matches whatever shape was struck.
    /// </summary>
    public void Play_RightHit_Particle(Mesh _mesh, Color _color, float _angle, Vector3 _pos, Vector3 _scale)
    {
        RightHitParticle.GetComponent<MeshFilter>().sharedMesh = _mesh;
        RightHitParticle.GetComponent<MeshRenderer>().material.color = _color;
        RightHitParticle.transform.position = _pos;
        RightHitParticle.transform.eulerAngles = new Vector3(0, _angle, 0);
        RightHitParticle.transform.localScale = _scale;
        RightHitParticle.Play();
    }

    public void PlayFireBallParticle(Transform _ball)
    {
        // The flame rides on the ball and goes with it.
        GameObject _fire = Instantiate(FireBallParticlePrefab);
        _fire.transform.parent = _ball;
        _fire.transform.localPosition = Vector3.zero;
        _fire.GetComponent<ParticleSystem>().Play();
    }

    public void Play_DiamondCollect(Vector3 _pos)
    {
        DiamondCollectParticle.transform.position = _pos;
        DiamondCollectParticle.Play();
    }

    public void Play_ConfettiParticles(Transform[] _posArray)
    {
        // Stops at the shorter array: extra positions get no confetti, and extra systems stay
        // where they were.
        for (int i = 0; i < _posArray.Length && i < ConfettiParticles.Length; i++)
        {
            ConfettiParticles[i].transform.position = _posArray[i].position;
            ConfettiParticles[i].Play();
        }
    }

    public void Play_DestroyTank(Vector3 _pos)
    {
        DestroyTankParticle.transform.position = _pos;
        DestroyTankParticle.Play();
    }

    public void ClearPlayerTankParticle()
    {
        // Stop halts emission and Clear removes particles already alive, so nothing of the burst
        // lingers.
        DestroyTankParticle.Stop();
        DestroyTankParticle.Clear();
    }
}
