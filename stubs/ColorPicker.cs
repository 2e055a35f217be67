// Stand-in for the HSV colour picker asset's ColorPicker and HsvColor (the asset's HSVUtil and
// ColorChangedEvent are in the game's files). Built with the game, whose ColorChangedEvent it raises.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    public ColorChangedEvent onValueChanged = new ColorChangedEvent();

    [SerializeField] Color currentColor = Color.white;

    public Color CurrentColor
    {
        get { return currentColor; }
        set
        {
            currentColor = value;
            onValueChanged.Invoke(value);
        }
    }
}

public struct HsvColor
{
    public double H;
    public double S;
    public double V;
}
