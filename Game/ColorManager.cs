/*
 * Chooses the theme for the saved level and notifies the recolor subscribers; the first instance
 * to wake becomes the shared one.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ColorManager : MonoBehaviour
{
    public static ColorManager instance;

    public ColorClass[] AllColors;
    public int[] ColorIndexes;

    int counter = 0;

    public ColorClass CurrentColorObj;

    public delegate void ChangeColor();
    public static event ChangeColor changeColor;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SetColor()
    {
        // Themes cycle by level: with 3 indexes, level 7 gives (7-1)%3 = 0, the same slot as level
        // 1.
        counter = (PlayerPrefs.GetInt("CurrentLevel", 1) - 1) % ColorIndexes.Length;
        CurrentColorObj = AllColors[ColorIndexes[counter]];

        if (changeColor != null)
        {
            changeColor();
            BlinkEffect.instance.ActivateBlinkEffect();
        }
    }
}
