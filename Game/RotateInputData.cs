/*
 * Parses three UI input fields into the ring number, rotation type and duration integers, one
 * field per Set method.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateInputData : MonoBehaviour
{
    public int ringNumber;
    public int rotationType;
    public int duration;

    public InputField ringInput;
    public InputField rotationTypeInput;
    public InputField durationInput;

	void Start () {
		
	}
    /// <summary>
    /// Convert.ToInt32 throws on empty or non-numeric text, so the field keeps its previous value.
    /// </summary>
    public void SetRingNumber()
    {
        ringNumber = System.Convert.ToInt32(ringInput.text);
    }
    public void SetRotationType()
    {
        rotationType = System.Convert.ToInt32(rotationTypeInput.text);
    }
    public void SetDuration()
    {
        duration = System.Convert.ToInt32(durationInput.text);
    }
}
