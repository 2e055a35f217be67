/*
 * Drives one projectile. Fire moves it from its parent's origin to local z 11 at a constant speed,
 * and trigger contacts decide the outcome. Hitting a "Base", "Gem" or "TreasureBox" destroys the
 * ball and awards hits, score and feedback. Hitting a "Border" fails the level for a normal ball,
 * but a fire ball breaks the pipe and carries on. canAcceptCall guards against a second ending
 * contact, though a fire ball re-arms it after each pipe. CollideAndBack sends the ball back when
 * play stops.
 */
using DG.Tweening;
using UnityEngine;

public class BallElement : MonoBehaviour
{
    SphereCollider circleCol;
    TrailRenderer trailRenderer;
    Rigidbody rigidBody;

    public bool isFireBall;
    /// <summary>
    /// Combo position given at firing and passed to the fire sound, where it sets the pitch.
    /// </summary>
    public int perfectCounter;

    bool isBallFired;

    /// <summary>
    /// Cleared by the first contact that ends the flight, so later trigger calls before destruction
    /// return early.
    /// </summary>
    bool canAcceptCall = true;

    // Use this for initialization
    void Start()
    {
        GetCircleCol();
    }

    /// <summary>
    /// Components are also looked up on demand, because Fire can run on a newly made ball before
    /// its Start has been called.
    /// </summary>
    void GetCircleCol()
    {
        circleCol = GetComponent<SphereCollider>();
        trailRenderer = GetComponent<TrailRenderer>();
        rigidBody = GetComponent<Rigidbody>();
    }

    public void Fire(int _perfectCouner)
    {
        if (circleCol == null)
        {
            GetCircleCol();
        }

        perfectCounter = _perfectCouner;

        if (isFireBall)
        {
            circleCol.radius = 0.75f;
        }

        circleCol.enabled = true;
        transform.localPosition = new Vector3(0, 0, 0);
        // SetSpeedBased makes 30 a speed, not a duration, so covering 11 local units takes about
        // 0.37 s.
        transform.DOLocalMove(new Vector3(0, 0, 11), 30).SetSpeedBased(true).SetEase(Ease.Linear);
        isBallFired = true;
    }

    public void StopBall()
    {
        CollideAndBack();
    }

    private void OnTriggerEnter(Collider other)
    {
        CheckCollistion(other);
    }

    void CheckCollistion(Collider collideWith)
    {
        if (collideWith.tag == "Base")
        {
            if (circleCol == null)
            {
                GetCircleCol();
            }

            // The collider is turned off before the guard, so even a repeated call stops further
            // triggers.
            circleCol.enabled = false;

            if (!canAcceptCall)
                return;

            canAcceptCall = false;

            // Stopping the tween first keeps it from moving a dying object. Destroy waits until
            // the end of the frame, so the calls below still run.
            transform.DOKill();

            Destroy(gameObject);

            if (!isFireBall)
            {
                CustomHaptic.instance.Trigger_Light();
                AudioManager.instance.PlayFireSound(perfectCounter);
                HUD_Manager.instance.BallHit(1);

                StackManager.instance.RemoveLast();

                GameManager.instance.score += PlayerPrefs.GetInt("CurrentLevel", 1);
                HUD_Manager.instance.UpdateScoreText();
            }
            else
            {
                CustomHaptic.instance.Trigger_Light();
                AudioManager.instance.PlayFireSound(perfectCounter);

                // A fire ball clears up to five stack entries: with 8 left it counts 5, and with 3
                // left it counts 3. RemoveBalls gets one less because this ball was already taken
                // from the queue when fired, so 5 hits use up 4 more queued balls.
                int _ballCount = StackManager.instance.stackList.Count;

                if (_ballCount >= 5)
                {
                    _ballCount = 5;
                }

                HUD_Manager.instance.BallHit(_ballCount);
                BallsManager.instance.RemoveBalls(_ballCount - 1);

                StackManager.instance.Remove_FireBallEffect(_ballCount);

                // Score grows by the level number per ball, e.g. 15 points at level 3 with 5
                // balls.
                GameManager.instance.score += PlayerPrefs.GetInt("CurrentLevel", 1) * _ballCount;
                HUD_Manager.instance.UpdateScoreText();

                // FireBtnClick stopped input when this ball launched, so it is restarted here.
                BallsManager.instance.StartInput();
            }
        }
        else if (collideWith.tag == "Border")
        {
            if (circleCol == null)
            {
                GetCircleCol();
            }

            circleCol.enabled = false;

            if (!canAcceptCall)
                return;

            canAcceptCall = false;

            if (!isFireBall)
            {
                CustomHaptic.instance.Trigger_Heavy();
                ShakeEffect.instance.EnableLiteShake();
                GameManager.instance.LevelFail();
                AudioManager.instance.PlayLevelFailSound();
            }
            else
            {

                CustomHaptic.instance.Trigger_Medium();
                // The border's grandparent is taken as the pipe. Its mesh, colour, yaw, position
                // and scale feed the particle effect before it is destroyed.
                GameObject _pipe = collideWith.transform.parent.parent.gameObject;
                Particles_Manager.instance.Play_RightHit_Particle(_pipe.GetComponent<MeshFilter>().sharedMesh,
                    _pipe.GetComponent<MeshRenderer>().sharedMaterial.color, _pipe.transform.eulerAngles.y,
                    _pipe.transform.position, _pipe.transform.localScale);

                Destroy(_pipe);
                BallsManager.instance.ActivateFireBtn(false);
                // Re-arming the guard and collider lets the fire ball keep flying into further
                // borders or the base.
                canAcceptCall = true;
                circleCol.enabled = true;
            }
        }
        else if (collideWith.tag == "NearMissPart")
        {
            // Near misses give normal balls ten times the level number, e.g. 30 at level 3. This
            // branch neither uses the guard nor turns off the collider.
            if (!isFireBall)
            {
                GameManager.instance.score += PlayerPrefs.GetInt("CurrentLevel", 1) * 10;
                HUD_Manager.instance.UpdateScoreText();
                HUD_Manager.instance.GenerateNearMissObj(collideWith.transform.position, PlayerPrefs.GetInt("CurrentLevel", 1) * 10);
            }
        }
        else if (collideWith.tag == "Gem" || collideWith.tag == "TreasureBox")
        {
            if (circleCol == null)
            {
                GetCircleCol();
            }

            circleCol.enabled = false;

            if (!canAcceptCall)
                return;

            canAcceptCall = false;

            transform.DOKill();

            Destroy(gameObject);

            CustomHaptic.instance.Trigger_Light();
            AudioManager.instance.PlayFireSound(perfectCounter);

            HUD_Manager.instance.BallHit(1);

            // Both gem and treasure-box objects must carry a Gem component.
            collideWith.GetComponent<Gem>().Hit();

            // Only a fire ball stopped input at launch, so only it restarts input here.
            if (isFireBall)
            {
                BallsManager.instance.StartInput();
            }
        }

    }

    public void CollideAndBack()
    {
        // Balls on layer 8 are left where they are.
        if (gameObject.layer != 8)
        {
            // With isV15AB, only a fired ball moves. One that already had an ending contact jumps
            // to the tank mesh in 0.7 s and then parks at local z -10. One still in flight parks
            // at once.
            if (GameManager.instance.isV15AB)
            {
                if (isBallFired)
                {
                    transform.DOKill();

                    if(!canAcceptCall)
                    {
                        transform.DOJump(TankAnimation.instance.TankMeshTransform.transform.position, 3, 1, 0.7f).SetEase(Ease.Linear)
                            .OnComplete(() =>
                            {
                                TankAnimation.instance.DestroyTankParticle();
                                transform.localPosition = new Vector3(0, 0, -10);
                            });
                    }
                    else
                    {
                        transform.localPosition = new Vector3(0, 0, -10);
                    }
                }
            }
            else
            {
                transform.DOKill();

                // The int Range excludes 30, so x ends between ±1.5 and ±2.9, e.g. 22 with sign -1
                // gives -2.2.
                int _randNum = Random.Range(15, 30);
                int _randSign = Random.Range(0, 2) == 0 ? 1 : -1;

                transform.DOLocalMove(new Vector3(_randNum * _randSign * 0.1f, 0, -10), 20).SetSpeedBased(true).SetEase(Ease.Linear);
            }
        }
    }
}
