/*
 * Keeps this object's Image tinted with the picker's colour, subscribing in Awake and
 * unsubscribing on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ColorImage : MonoBehaviour {
	public ColorPicker picker;

    Image image;

    void Awake()
    {
        image = GetComponent<Image>();
		// The picker must be assigned before Awake runs.
		picker.onValueChanged.AddListener(ColorChanged);
    }

	void OnDestroy()
	{
		picker.onValueChanged.RemoveListener(ColorChanged);
	}

	void ColorChanged(Color newColor)
	{
		image.color = newColor;
	}
}
