/*
 * A clickable ring part that toggles between two colors and records its state as 1 or 0 in
 * CircleGenerator_Editor.instance.RingList. It uses its parent's name as the slot index and its
 * grandparent's name as the ring index. LoadColor only paints the part and does not change
 * RingList or isHighLight.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartElement_Editor : MonoBehaviour 
{
	public bool isHighLight;
	public Color32 highLightColor;
	public Color32 dimColor;


	private Image image;
	private int myParentNumber;
	private int myNumber;

	void Start () 
	{
		image = GetComponent<Image>();
		// The generators name each ring with its index, and this name is parsed back to find the
		// ring.
		myParentNumber = System.Convert.ToInt32(transform.parent.parent.name);
		myNumber = System.Convert.ToInt32(transform.parent.name);
	}
	
	public void ClickOnMe()
	{
		print("Clicl me " + transform.parent.name);
		isHighLight = !isHighLight;
		SetColor(isHighLight);
	}

	void SetColor(bool _isHighLight)
	{
		if(_isHighLight)
		{
			image.color = highLightColor;
			CircleGenerator_Editor.instance.RingList[myParentNumber][myNumber] = 1;
		}
		else
		{
			image.color = dimColor;
			CircleGenerator_Editor.instance.RingList[myParentNumber][myNumber] = 0;
		}
	}

	public void LoadColor(int _number)
	{
		if(!image)
		{
			// LoadColor can run right after Instantiate, before Start, so it calls Start here to
			// get the Image and the indices.
			Start();
		}
		
		if(_number == 1)
		{
			image.color = highLightColor;
		}
		else
		{
			image.color = dimColor;
		}
	}
}
