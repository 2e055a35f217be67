/*
 * Serializable data: a hit count plus rings, each holding part indices and rotation settings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PresetPattern : MonoBehaviour
{

    public int HitCounter;
    public List<Parts> RingList = new List<Parts>();

}

[System.Serializable]
public class Parts
{
    public int[] partArray;
    public int rotationType;
    public int rotationDuration;
}
