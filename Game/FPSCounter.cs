/*
 * Shows a frame rate on a UI text, measured again every frequency seconds by a coroutine that runs
 * for the object's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FPSCounter : MonoBehaviour
{
    public int FramesPerSec { get; protected set; }

    public Text FPSText;

    public float frequency = 0.25f; // The interval on which to update the FPS

    void Start()
    {
        StartCoroutine(FPS());

    }

    private IEnumerator FPS()
    {
        for (;;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            // The rate is frames over real elapsed time, so 15 frames across 0.25 s gives 60;
            // using real time keeps timeScale from skewing the elapsed span.
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            FPSText.text = FramesPerSec.ToString();
        }
    }
}
