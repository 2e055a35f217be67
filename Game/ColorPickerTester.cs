/*
 * Links a picker to a renderer's material: each picker change recolours the material and is kept
 * in Color.
 */
using UnityEngine;

public class ColorPickerTester : MonoBehaviour {

    public Renderer renderer;
    public ColorPicker picker;
    public Color Color = Color.red;

	void Start () {
        picker.onValueChanged.AddListener(color =>
        {
            renderer.material.color = color;
            Color = color;
        });
        // The material first shows the picker's colour, then the inspector Color is pushed into
        // the picker.
        renderer.material.color = picker.CurrentColor;
        picker.CurrentColor = Color;
    }

    void Update ()
    {
    
    }
}
