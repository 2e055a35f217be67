/*
 * Loads a preset by index and shows its rings, then creates one RotateInputData control per ring.
 * The controls are laid out in a row 90 units apart. Rotate restarts each ring's RotateRing_Editor
 * with its control's type and duration, and writes those values back into the loaded
 * PresetPattern. SaveToPreset then copies the parts and rotation settings into a new GameObject.
 * LoadRing must run before Rotate or SaveToPreset, because both read presetPattern and InputList,
 * and ClearAll sets presetPattern back to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleRotatetor_Editor : MonoBehaviour 
{
	public static CircleRotatetor_Editor instance;	
	public InputField LoadPatternInput;
	public Transform RingParent;
	public GameObject RingPrefab;
	public GameObject[] presetsDesignArray;
	public GameObject RotateInputPrefab;
	public Transform RotateInputParent;
	public List<RotateInputData> InputList;
	/// <summary>
	/// This is the component on the preset object itself, so Rotate changes that preset in place.
	/// </summary>
	private PresetPattern presetPattern;
	
	void Start () 
	{
		if(instance == null )
			instance = this;
	}

	public void ClearAll()
	{
		ClearRings();
		LoadPatternInput.text = string.Empty;
		ClearInputs();
		presetPattern = null;
	}
	void ClearRings()
	{
		for (var i = 0; i < RingParent.childCount; i++)
		{		    
		    Destroy(RingParent.GetChild(i).gameObject);
		}
	}

	void ClearInputs()
	{
		for (var i = 0; i < RotateInputParent.childCount; i++)
		{		    
		    Destroy(RotateInputParent.GetChild(i).gameObject);
		}
	}

	public void LoadRing()
	{
		// Non-numeric text throws FormatException, and an index outside presetsDesignArray throws
		// IndexOutOfRangeException.
		int _index = System.Convert.ToInt32(LoadPatternInput.text);
		presetPattern = presetsDesignArray[_index].GetComponent<PresetPattern>();
		
		for (int i = 0; i < presetPattern.RingList.Count; i++) 
		{
			GameObject _ring = Instantiate(RingPrefab);
			_ring.transform.parent = RingParent;
			_ring.name = i.ToString();
			_ring.transform.localPosition = Vector3.zero;
			_ring.transform.localScale = new Vector3(1 + (i * 0.2f) , 1 + (i * 0.2f) , 1);

			for (int j = 0; j < 36; j++) 
			{
				_ring.transform.GetChild(j).GetChild(0).GetComponent<PartElement_Editor>().LoadColor(presetPattern.RingList[i].partArray[j]);
			}
		}

		InputList = new List<RotateInputData>();
		for (int i = 0; i < presetPattern.RingList.Count ; i++) 
		{
			GameObject _RotateInput = Instantiate(RotateInputPrefab);
			_RotateInput.transform.parent = RotateInputParent;
			_RotateInput.transform.localScale = Vector3.one;
			// Controls sit at x = -90, 0 and 90 for rings 0, 1 and 2.
			_RotateInput.transform.localPosition = new Vector3(-90 + (i * 90) ,0, 0);
			InputList.Add(_RotateInput.GetComponent<RotateInputData>());
		}
		
	}

	public void Rotate()
	{
		for (int i = 0; i < InputList.Count; i++) 
		{
			// Ring i is matched to child i of RingParent, so the order of the children must follow
			// the order of InputList.
			RotateRing_Editor _ring = RingParent.GetChild(i).GetComponent<RotateRing_Editor>();
			// Each press stops the ring and starts it again with the control's current values.
			_ring.StopRotation();
			_ring.StartRotatation(InputList[i].rotationType , InputList[i].duration);
			presetPattern.RingList[i].rotationType = InputList[i].rotationType;
			presetPattern.RingList[i].rotationDuration = InputList[i].duration;
		}
	}

	public void SaveToPreset()
	{
		GameObject _pattern = new GameObject();
		_pattern.AddComponent<PresetPattern>();
		
		PresetPattern _tempPattern = _pattern.GetComponent<PresetPattern>();

		for (int i = 0; i < presetPattern.RingList.Count; i++) 
		{
			Parts _tempParts = new Parts();
			_tempParts.partArray = new int[36];
			_tempPattern.RingList.Add(_tempParts);
			for (int j = 0; j < 36; j++) 
			{
				// Parts are copied element by element, so the saved object is independent of the
				// loaded preset.
				_tempPattern.RingList[i].partArray[j] = presetPattern.RingList[i].partArray[j];
			}
			_tempPattern.RingList[i].rotationType = presetPattern.RingList[i].rotationType;
			_tempPattern.RingList[i].rotationDuration = presetPattern.RingList[i].rotationDuration;
		}

		// Every save gets the same name, "0".
		_pattern.name = "0";		
	}	
}
