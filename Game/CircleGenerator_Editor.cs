/*
 * Builds an editable set of concentric rings, each split into 36 parts. GenerateRings reads a ring
 * count from the input field and instantiates that many ring prefabs under RingParent, each scaled
 * a step larger than the last. Alongside the rings it keeps RingList, which holds one 36-slot int
 * array per ring, and PartElement_Editor writes 1 or 0 into it through the static instance when a
 * part is clicked. GenerateDesignPresets copies RingList into a new PresetPattern object. LoadRing
 * rebuilds the rings from an entry of presetsDesignArray and paints each part.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleGenerator_Editor : MonoBehaviour {
	/// <summary>
	/// Start sets this only while it is still null, so the first instance to start keeps it.
	/// </summary>
	public static CircleGenerator_Editor instance;	
	public InputField RingInputField;
	public Transform RingParent;
	public GameObject RingPrefab;
	/// <summary>
	/// Row i belongs to the ring GameObject named i, and each slot is 1 when highlighted and 0 when
	/// dim.
	/// </summary>
	public List<int[]> RingList;
	public GameObject[] presetsDesignArray;
	public InputField LoadPatternInput;

	void Start () 
	{
		if(instance == null )
			instance = this;
	}

	public void ClearAll()
	{
		ClearRings();
		RingInputField.text = string.Empty;
		LoadPatternInput.text = string.Empty;
	}

	public void GenerateRings()
	{
		ClearRings();
		
		// Convert.ToInt32 throws FormatException on empty or non-numeric text.
		int _num = System.Convert.ToInt32(RingInputField.text);
		RingList = new List<int[]>();
		for (int i = 0; i < _num; i++) 
		{
			int [] _tempData = new int[36];
			RingList.Add(_tempData);


			GameObject _ring = Instantiate(RingPrefab);
			_ring.transform.parent = RingParent;
			// PartElement_Editor parses this name to find the ring's row in RingList.
			_ring.name = i.ToString();
			_ring.transform.localPosition = Vector3.zero;
			// Each ring is 0.2 larger than the one inside it, so ring 0 has scale 1 and ring 2 has
			// scale 1.4.
			_ring.transform.localScale = new Vector3(1 + (i * 0.2f) , 1 + (i * 0.2f) , 1);

			for (int j = 0; j < 36; j++) 
			{
				RingList[i][j] = 0;
			}
		}
	}

	void ClearRings()
	{
		for (var i = 0; i < RingParent.childCount; i++)
		{		    
		    Destroy(RingParent.GetChild(i).gameObject);
		}
	}

	public void GenerateDesignPresets()
	{
		GameObject _pattern = new GameObject();
		_pattern.AddComponent<PresetPattern>();

		_pattern.GetComponent<PresetPattern>().RingList = new List<Parts>();
		for (int i = 0; i < RingList.Count; i++) 
		{
			Parts _tempParts = new Parts();
			_tempParts.partArray = new int[36];

			_pattern.GetComponent<PresetPattern>().RingList.Add(_tempParts);
			for (int j = 0; j < 36; j++) 
			{
				// Values are copied one at a time, so the new preset does not share arrays with
				// RingList.
				_pattern.GetComponent<PresetPattern>().RingList[i].partArray[j] = RingList[i][j];
			}
		}
		
		// Counts of 1 to 3 get a prefix ending in an underscore; any other count falls back to
		// "Single" with no underscore, so 4 rings with counter 7 gives "Single7".
		string _name = "Single";
		switch (RingList.Count) 
		{
			case 1:
			_name = "Single_";
			break;
			case 2:
			_name = "Double_";
			break;
			case 3:
			_name = "Tripple_";
			break;
		}
		_pattern.name = _name + (PlayerPrefs.GetInt("Number",0)).ToString();
		// The counter is stored in PlayerPrefs and grows with each save, so names keep increasing
		// across sessions.
		PlayerPrefs.SetInt("Number",(PlayerPrefs.GetInt("Number",0) + 1)) ;
	}

	public void LoadRing()
	{
		int _index = System.Convert.ToInt32(LoadPatternInput.text);
		print(presetsDesignArray[_index].GetComponent<PresetPattern>().RingList.Count);
		PresetPattern _tempPattern = presetsDesignArray[_index].GetComponent<PresetPattern>();
		RingList = new List<int[]>();
		
		for (int i = 0; i < _tempPattern.RingList.Count; i++) 
		{
			
			// The preset's own array is added by reference, so later clicks write straight into
			// the preset.
			RingList.Add(_tempPattern.RingList[i].partArray);
			GameObject _ring = Instantiate(RingPrefab);
			_ring.transform.parent = RingParent;
			_ring.name = i.ToString();
			_ring.transform.localPosition = Vector3.zero;
			_ring.transform.localScale = new Vector3(1 + (i * 0.2f) , 1 + (i * 0.2f) , 1);

			for (int j = 0; j < 36; j++) 
			{
				// The ring prefab must have 36 children, and each child's first child must carry a
				// PartElement_Editor.
				_ring.transform.GetChild(j).GetChild(0).GetComponent<PartElement_Editor>().LoadColor(_tempPattern.RingList[i].partArray[j]);
			}
		}
	}	
}
