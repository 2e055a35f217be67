/*
 * Shakes this object's local position for a short burst. Each Enable method sets an amplitude and
 * decay rate, remembers the current position and turns the component on. Update then jitters the
 * position within a sphere of that radius until shake runs out, restores the position and disables
 * itself.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour
{
    public static ShakeEffect instance;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;

    public float shake;
    public float shakeDefaultValue;

    Vector3 originalPos;
    bool canShake;
    public float decreaseFactor = 1.0f;

    void Start()
    {
        if(instance == null)
            instance = this;

        // Starts disabled so Update does nothing until a shake is requested.
        enabled = false;
    }

    public void EnableShake()
    {
        shake = 1;
        shakeDefaultValue = 1;
        shakeAmount = 16f;
        decreaseFactor = 2f;
        originalPos = transform.localPosition;
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }

    public void EnableShake_Small()
    {
        shake = 1;
        shakeDefaultValue = 1;
        shakeAmount = 11f;
        decreaseFactor = 3f;
        originalPos = transform.localPosition;
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }
    public void EnableLiteShake()
    {
        shake = 1;
        shakeDefaultValue = 1;
        shakeAmount = .08f;
        decreaseFactor = 5f;
        originalPos = transform.localPosition;
        shake = shakeDefaultValue;
        enabled = true;
        canShake = true;
    }

    void Update()
    {
        if (canShake && shake > 0)
        {
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // shake starts at 1, so a burst lasts 1 / decreaseFactor seconds: 0.5 s for
            // EnableShake, about 0.33 s for the small shake and 0.2 s for the lite one.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            transform.localPosition = originalPos;
            canShake = false;
            enabled = false;
        }
    }
}
