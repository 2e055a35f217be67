using UnityEngine;

/// <summary>
/// Vibrates the device on game events, unless haptics were turned off in the menu.
/// </summary>
public class CustomHaptic : MonoBehaviour
{
    public static CustomHaptic instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Trigger_Light()
    {
        Vibrate();
    }

    public void Trigger_Medium()
    {
        Vibrate();
    }

    public void Trigger_Heavy()
    {
        Vibrate();
    }

    void Vibrate()
    {
        // Menu.HapticBtn stores 0 for off; a missing key counts as on.
        if (PlayerPrefs.GetInt("Haptic", 1) == 0)
        {
            return;
        }

        Handheld.Vibrate();
    }
}
